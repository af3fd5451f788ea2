/*
 * Clicking this object's collider calls AdvancePhase on the shared Global.championship.
 */
using UnityEngine;

public class AdvancePhase : MonoBehaviour
{
    void OnMouseDown()
    {
        Global.championship.AdvancePhase();
    }
}
