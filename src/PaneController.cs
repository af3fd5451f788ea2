/*
 * One purchasable pane in the cash shop. A click passes num to CashShopController.RequestItem, and
 * Hide turns off every renderer and collider collected in Awake, so the pane vanishes and stops
 * taking clicks.
 */
using UnityEngine;

public class PaneController : MonoBehaviour
{
    private CashShopController control;
    private Transform[] transforms;
    public int num;

    void Awake()
    {
        // GetComponentsInChildren includes this object's own transform, so Hide also covers the
        // pane itself.
        transforms = GetComponentsInChildren<Transform>();
        control = FindSceneObjectsOfType(typeof(CashShopController))[0] as CashShopController;
    }

    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {

    }

    public void OnMouseDown()
    {
        control.RequestItem(num);
    }

    public void Hide()
    {
        foreach (Transform t in transforms)
        {
            if (t.renderer)
            {
                t.renderer.enabled = false;
            }
            if (t.collider)
            {
                t.collider.enabled = false;
            }
        }
        renderer.enabled = false; //Script's gameObject
    }
}
