/*
 * Forwards a click to the scene's MMController by invoking the method named in methodName and
 * plays the controller's click sound. When animated is set, the invoke is delayed by the press
 * animation's length.
 */
using UnityEngine;

public class MMButton : MonoBehaviour
{
    public string methodName;
    public bool animated;

    public bool loadAnimationPlay;

    MMController control;

    // Use this for initialization
    void Start()
    {
        control = FindSceneObjectsOfType(typeof(MMController))[0] as MMController;
    }

    /// <summary>
    /// A button named Continue deactivates itself whenever it is enabled while no championship can
    /// be loaded.
    /// </summary>
    void OnEnable()
    {
        if (loadAnimationPlay)
            animation.Play("animMenuButtonLoad");

        if (gameObject.name == "Continue" && !Global.CanLoadChampionship())
            gameObject.SetActive(false);
    }

    void OnMouseDown()
    {
        if (animated)
        {
            animation.Play("animMenuButton");
            control.clickSound.Play();
            control.Invoke(methodName, animation["animMenuButton"].length);
        }
        else
        {
            control.Invoke(methodName, 0);
            control.clickSound.Play();
        }
    }
}
