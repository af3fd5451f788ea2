/*
 * Goal celebration. PlaySplash moves the object to the anchor, plays particles and fades the ball
 * in over 0.5 s after a 0.5 s delay, shakes the main camera at 0.5 s, and at 1 s stops the
 * particles and fades the ball out. Hide then parks the object at z -2 one second later and clears
 * isPlaying.
 */
using UnityEngine;

public class GoalSplashController : MonoBehaviour {
	public GameObject ball;
	public Transform anchorPoint;
	
	private Vector3 initialScale;
	private Vector3 fromScale;
	private Vector3 initialPosition;
	
	public ParticleSystem particles;
	
	private bool isPlaying;
	
	public GameObject mainCam;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void PlaySplash()
	{
		if(isPlaying==false )
		{
			transform.localPosition = anchorPoint.localPosition;
			enabled = true;
			isPlaying = true;

			particles.Play();
			iTween.FadeTo(ball, iTween.Hash("amount",1.0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			Invoke("CamShake",0.5f);
			Invoke("FadeOut",1f);
		}
	}
	
	void BallHit()
	{
		particles.Play();
		Invoke ("FadeOut",1f);
	}
	
	void CamShake()
	{
		iTween.ShakePosition(mainCam, new Vector3(0.5f, 0.5f, 0.5f), 1f);
	}
	
	void FadeOut()
	{
		particles.Stop();
		iTween.FadeTo(ball,0f,1f);
		Invoke("Hide",1f);
	}
	
	void Hide()
	{
		transform.localPosition = new Vector3(anchorPoint.localPosition.x,anchorPoint.localPosition.y, -2f);
		
		enabled = false;
		isPlaying = false;
	}
}
