/*
 * A click waits one second, then tells AdManager the shop was entered and fades to the cash shop
 * scene through the SceneFade under the scene's NationPickController.
 */
using UnityEngine;

public class GoToCashShop : MonoBehaviour
{
    private NationPickController npcontrol;

    void Start()
    {
        npcontrol = FindSceneObjectsOfType(typeof(NationPickController))[0] as NationPickController;
    }

    void Update()
    {

    }

    void OnMouseDown()
    {
        Invoke("CheckAfterExit", 1f);
    }

    void CheckAfterExit()
    {
        AdManager.instance.EnteredShop();
        npcontrol.GetComponentInChildren<SceneFade>().FadeOutAndLoad("CashShopScene");
    }
}
