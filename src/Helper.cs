using UnityEngine;

/// <summary>
/// Small transform helpers shared by the screens.
/// </summary>
internal class Helper {

    /// <summary>
    /// Negates one local coordinate ("x", "y" or "z"); flipping z moves an element in front of or
    /// behind its camera.
    /// </summary>
    public static void FlipLocalCoord(Transform t, string axis) {
        Vector3 p = t.localPosition;
        switch (axis) {
            case "x":
                p.x = -p.x;
                break;
            case "y":
                p.y = -p.y;
                break;
            case "z":
                p.z = -p.z;
                break;
        }
        t.localPosition = p;
    }
}
