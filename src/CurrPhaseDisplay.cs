/*
 * Announces a phase with a TextMesh label and can fade out its parent or grandparent. Start sets
 * the label's alpha to 0, so PhaseAnnounce's fade to alpha 1 is what makes it appear.
 */
using UnityEngine;

public class CurrPhaseDisplay : MonoBehaviour
{
    Color baseColor;

    void Start()
    {
        baseColor = renderer.material.color;
        baseColor.a = 0;
        renderer.material.color = baseColor;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void PhaseAnnounce(string text)
    {
        TextMesh t = (TextMesh)GetComponent("TextMesh");
        t.text = text;
        // Animates from x = -2 back to the label's current position over 2 seconds.
        iTween.MoveFrom(gameObject, iTween.Hash("x", -2, "time", 2));
        iTween.ColorTo(gameObject, iTween.Hash("a", 1, "time", 2));
    }

    public void HideParent()
    {
        iTween.ColorTo(transform.parent.gameObject, iTween.Hash("a", 0, "time", 1));
    }

    public void HideOverlay()
    {
        // When the fade ends, iTween calls DisableCollider on the grandparent object rather than
        // on this one.
        iTween.ColorTo(transform.parent.parent.gameObject, iTween.Hash("a", 0, "time", 1, "oncomplete", "DisableCollider", "oncompletetarget", transform.parent.parent.gameObject));
    }

    public void DisableCollider()
    {
        collider.enabled = false;
    }

}
