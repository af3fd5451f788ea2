/*
 * Bottom-right debug buttons switch every Rigidbody in this object and its children between
 * kinematic and simulated, starting kinematic. PL plays the default animation with
 * AnimationPlayMode.Stop.
 */
using UnityEngine;

public class tmp : MonoBehaviour {

	public Transform root;
	
	private Rigidbody[] rbs;

	// Use this for initialization
	void Start () {
		rbs = GetComponentsInChildren<Rigidbody>();
		SetKinematic (true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void SetKinematic(bool enabled) {
		foreach (Rigidbody rb in rbs) {
			rb.isKinematic = enabled;
		}
		// Every toggle nudges the first body upward by a force of 1, so rbs needs at least one
		// entry.
		rbs [0].AddForce (0, 1, 0);
	}

	void RecursiveDeepActivation(bool activate, Transform trans)
	{
		trans.gameObject.SetActive(activate);
		foreach (Transform child in trans)
			RecursiveDeepActivation(activate, child);
	}

	void OnGUI() {
		if( GUI.Button(new Rect(Screen.width - 30,Screen.height -60,30,30), "RAG") ) 
		{
			SetKinematic(false);
	  }
		
		if( GUI.Button(new Rect(Screen.width - 60,Screen.height - 60,30,30), "NO") ) 
		{
			SetKinematic(true);
		}
		
		
		if( GUI.Button(new Rect(Screen.width - 60,Screen.height - 90,30,30), "PL") ) 
		{
			animation.Play(AnimationPlayMode.Stop);
		}
	}
}
