/*
 * Plays a short splash on the ball object. PlaySplash moves this object to the anchor, spins the
 * ball, shrinks it from ten times its size and fades it in, then drops it after one second. Hide
 * runs 0.2 s later and parks the object at z -2. Start stores the ball's starting position and
 * rotation so each play begins from them, and hides at once; isPlaying ignores calls while a
 * splash runs.
 */
using UnityEngine;

public class DefSplashController : MonoBehaviour {
	public Transform mainAnchor;
	public GameObject ball;
	
	private Vector3 initialBallPos;
	private Quaternion initialBallRotation;
	
	private bool isPlaying;
	
	private Color initialTextColor;
	
	// Use this for initialization
	void Start () {
		initialBallPos = ball.transform.localPosition;
		initialBallRotation = ball.transform.rotation;
		Hide();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void PlaySplash()
	{
		if(isPlaying==false)
		{
			isPlaying = true;
			transform.localPosition = mainAnchor.localPosition;
			ball.transform.localPosition = initialBallPos;
			iTween.RotateBy(ball, Vector3.up*5,1f);
			iTween.ScaleFrom(ball, 10*ball.transform.localScale, 0.5f);
			iTween.FadeFrom(ball, 0f,0.5f);
			Invoke("FadeOut",1f);
		}
	}
	
	void FadeOut()
	{
		iTween.MoveBy(ball, iTween.Hash("y", -0.5f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInBack));
		Invoke("Hide",0.2f);
	}
	
	void Hide()
	{
		transform.localPosition = new Vector3(mainAnchor.localPosition.x,mainAnchor.localPosition.y, -2f);
		ball.transform.rotation = initialBallRotation;
		enabled = false;
		isPlaying = false;
	}
}
