/*
 * Button whose parent starts offset units to the right and slides back over one second the first
 * time Show is called; clicks load the championship scene only after Show.
 */
using UnityEngine;

public class PickNationButton : MonoBehaviour
{
    bool hidden = true;
    int offset = 10;
    // Use this for initialization
    void Start()
    {
        transform.parent.position = new Vector3(transform.parent.position.x + offset, transform.parent.position.y, transform.parent.position.z);
    }

    public void Show()
    {
        if (hidden)
        {
            iTween.MoveBy(transform.parent.gameObject, iTween.Hash("x", -offset, "time", 1));
            // Set as the slide starts, so a click during the tween already loads the scene.
            hidden = false;
        }

    }

    void OnMouseDown()
    {
        if (!hidden)
        {
            Application.LoadLevel("ChampionshipScene");
        }
    }
}
