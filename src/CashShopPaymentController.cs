/*
 * Stores a payment method and item number for a clickable object and looks up the scene's first
 * CashShopController in Awake, which needs one to exist.
 */
using UnityEngine;

public class CashShopPaymentController : MonoBehaviour
{
    public int method;
    public int itemNum;
    private CashShopController control;

    void Awake()
    {
        control = FindSceneObjectsOfType(typeof(CashShopController))[0] as CashShopController;
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnMouseDown()
    {
        if (method == 0)
        {
        }
    }
}
