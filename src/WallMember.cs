using UnityEngine;

public class WallMember : MonoBehaviour {

private Animation anim;
	// Use this for initialization
	void Awake () {
		anim = GetComponentInChildren<Animation>();
	}
	
	void Start () {
		anim.Play("idle2");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
