/*
 * Returns to the main menu with a fade when a SceneFade is in the scene, or loads directly
 * otherwise. It then clears the shop-return marker and tells AdManager the shop was left.
 */
using UnityEngine;

public class GoBackFromCashShop : MonoBehaviour
{
    void OnMouseDown()
    {
        GoBack();
    }

    public void GoBack()
    {
        Object[] fades = FindSceneObjectsOfType(typeof(SceneFade));
        SceneFade sf = fades.Length > 0 ? fades[0] as SceneFade : null;
        if (sf)
        {
            sf.FadeOutAndLoad("MainMenu");
        }
        else
        {
            Application.LoadLevel("MainMenu");
        }
        Global.jumpedToShopFromScene = -1;
        AdManager.instance.LeftShop();
    }
}
