/*
 * Miss banner. PlaySplash brings it to the anchor and slides the miss object in from local x 1
 * with an elastic ease, then fades it out after 0.5 s. Hide parks it at z -2 and instantly
 * restores full opacity so the next play starts visible. Start hides it after 0.01 s.
 */
using UnityEngine;

public class MissSplashController : MonoBehaviour {
	public GameObject miss;
	public Transform mainAnchor;
	private bool isPlaying;
	
	
	
	// Use this for initialization
	void Start () {
		Invoke("Hide", 0.01f);
	}
	
	public void PlaySplash()
	{
		if(isPlaying==false)
		{
			isPlaying = true;
			transform.localPosition = mainAnchor.localPosition;
			iTween.MoveFrom(miss.gameObject, iTween.Hash("x",1, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
			Invoke("FadeOut",0.5f);
		}
	}
	
	void FadeOut()
	{
		iTween.FadeTo(gameObject,0f,0.5f);
		Invoke("Hide", 0.5f);
	}
	
	void Hide()
	{
		transform.localPosition = new Vector3(mainAnchor.localPosition.x,mainAnchor.localPosition.y, -2f);
		enabled = false;
		isPlaying = false;
		iTween.FadeTo(gameObject,1f,0f);
	}
}
