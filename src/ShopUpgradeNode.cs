using UnityEngine;

/// <summary>
/// One level marker in an upgrade track.
/// </summary>
public class ShopUpgradeNode : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PaintNode(bool unlocked) {
        if (unlocked) {
            // Green marks an unlocked level, red a locked one; both come from Resources.
            renderer.material = Resources.Load("Materials/SolidMats/SolidGreen") as Material;
        }
        else {
            renderer.material = Resources.Load("Materials/SolidMats/SolidRed") as Material;
        }
    }
}
