/*
 * Holds one nation on the pick screen and shows its flag, loaded from Resources by the nation's
 * flag texture name. The locked variant shows a padlock instead and also rotates the node.
 * Clicking an unlocked node passes it to the controller supplied when it was painted.
 */
using UnityEngine;

public class NationPickNode : MonoBehaviour
{
    public Nationality nation;
    NationPickController npcontrol;

    bool isLocked = false;
    // Use this for initialization
    void Start()
    {
    }

    public void PaintNation(Nationality n, NationPickController c)
    {
        nation = n;
        renderer.material.color = Color.white;
        renderer.material.mainTexture = Resources.Load("Graphics/flags/" + n.flagTextureName, typeof(Texture2D)) as Texture2D;
        npcontrol = c;
        isLocked = false;
    }

    public void PaintNationLocked(Nationality n, NationPickController c)
    {
        nation = n;
        renderer.material.color = Color.white;
        renderer.material.mainTexture = Resources.Load("Graphics/flags/padlock", typeof(Texture2D)) as Texture2D;
        transform.localRotation = Quaternion.Euler(-90,0,0);
        npcontrol = c;
        isLocked = true;
    }

    void OnMouseDown()
    {
        if (!isLocked)
            npcontrol.SelectNation(this);
    }
}
