using UnityEngine;

public class MainGUI : MonoBehaviour {	
	public GameController gc;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
