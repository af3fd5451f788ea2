/*
 * Tie announcement. PlayTie flips the object's depth, shows the ball count, and grows the main
 * object from a tenth of its size while fading it in. After 2 s it fades out over 1 s, and
 * MoveToBack then flips the depth back.
 */
using UnityEngine;

public class TieTextController : MonoBehaviour {

	public GameObject main;
	public TextMesh detail;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void PlayTie(int totalBalls)
	{
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -transform.localPosition.z);
		detail.text = ""+totalBalls;
		iTween.ScaleFrom(main.gameObject,main.transform.localScale/10,1f);
		iTween.FadeTo(main.gameObject,1f,1f);
		Invoke("Hide", 2f);
	}
	
	void Hide()
	{
		iTween.FadeTo(main.gameObject,0f,1f);
		Invoke("MoveToBack", 1f);
	}
	
	void MoveToBack()
	{
		transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y, -transform.localPosition.z);
	}
}
