using UnityEngine;

public enum ScreenRatio {
    Ratio43,
    Ratio32,
    Ratio1610,
    Ratio169,
    RatioUnset
}

/// <summary>
/// limit169 is the smallest and serves as the baseline for UIFloatingElement.
/// </summary>
public static class UIParams {
    public const float limit43 = 0.76f;
    public const float limit32 = 0.67f;
    public const float limit1610 = 0.62f;
    public const float limit169 = 0.57f;
}

/// <summary>
/// Shifts an element sideways by how far Device.UIRange exceeds the 16:9 limit.
/// </summary>
public class UIFloatingElement : MonoBehaviour {
    public bool side; // false = left, true = right
    private Vector3 initialPos;

    /// Apply position correction depending on side
    void Awake() {
        float sideCorrection = (!side) ? -1 : 1;
        float uiMaxLimit = Device.UIRange;
        float uiMinLimit = UIParams.limit169;

        // don't change y pos, change x depending on side
        float maxOffsetCorrection = uiMinLimit * sideCorrection;
        float offsetCorrection = uiMaxLimit * sideCorrection;

        // With UIRange 0.76 x moves 0.19 right on the right side and 0.19 left on the left; at
        // 0.57 x stays put.
        transform.localPosition 
            = new Vector3(transform.localPosition.x - maxOffsetCorrection + offsetCorrection, 
                transform.localPosition.y, transform.localPosition.z);
    }
}
