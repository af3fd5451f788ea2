using UnityEngine;

public class StadiumWobble : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        iTween.PunchPosition(gameObject, iTween.Hash("amount", Random.insideUnitSphere * 5, "time", 20f, "looptype", iTween.LoopType.pingPong));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
