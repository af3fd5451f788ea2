using UnityEngine;

public class AnimTmp : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		animation.Play ("ready");
		animation.PlayQueued ("idle");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// The throw animation starts at once. The move starts after 0.2 s and takes one second.
	/// </summary>
	public void DefendAt(Vector3 pos)
	{
		animation.CrossFade ("throw", 0.1f);
		iTween.MoveTo (gameObject, iTween.Hash(
			"position", pos,
			"delay", 0.2f,
			"time", 1f,
			"easetype", iTween.EaseType.easeInOutSine));
	}
}
