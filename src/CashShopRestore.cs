/*
 * Restore-purchases button that deactivates its own object in Awake, so it stays hidden until
 * activated elsewhere. A click either shows a no-connection message for 3 seconds or asks
 * Unibiller to restore transactions.
 */
using UnityEngine;

public class CashShopRestore : MonoBehaviour
{
    private CashShopController control;

    void Awake()
    {
        gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            CashShopController.instance.ShowOverlayWithText("Connection is not available");
            CashShopController.instance.Invoke("HideOverlay", 3f);
        }
        else
            Unibiller.restoreTransactions();
    }
}
