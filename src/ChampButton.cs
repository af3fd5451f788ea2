using UnityEngine;

//Button which invokes a method on the state controller class
public class ChampButton : MonoBehaviour
{
    private ChampScreenController control;
    public string methodName;
    private float initialX;

    // Use this for initialization
    void Start()
    {
        control = FindSceneObjectsOfType(typeof(ChampScreenController))[0] as ChampScreenController;
        initialX = transform.localPosition.x;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Reset()
    {
        transform.localPosition = new Vector3(initialX, transform.localPosition.y, transform.localPosition.z);
    }

    void OnMouseDown()
    {
         control.clickSound.Play();
         control.Invoke(methodName, 0);
    }
}
