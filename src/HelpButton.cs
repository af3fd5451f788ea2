using UnityEngine;

public class HelpButton : MonoBehaviour {

    HelpController control;
    public string methodName;

	// Use this for initialization
	void Start () {
        control = FindSceneObjectsOfType(typeof(HelpController))[0] as HelpController;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        control.Invoke(methodName, 0);
    }
}
