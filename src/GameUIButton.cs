/*
 * Touch button that forwards a tap to the GameController method named by methodName, invoked with
 * no delay. It can show, hide or relabel its child TextMesh, switching its collider along with it
 * so that a hidden button takes no touches.
 */
using UnityEngine;

public class GameUIButton : MonoBehaviour {

	private GameController control;
	private TextMesh textMesh;
	public string methodName;
	
	void Awake () {
		control = (GameController) FindSceneObjectsOfType(typeof(GameController))[0]; 
		textMesh = (TextMesh) GetComponentInChildren(typeof(TextMesh));
	}
		
	// Use this for initialization
	void Start () 
	{
	}
	
	void OnTouchDown()
	{
		control.Invoke(methodName, 0);
	}
	
	public void SetEnabled(bool e)
	{
		collider.enabled = e;
		textMesh.renderer.enabled = e;
	}
	
	public void EnableWithText(string t)
	{
		collider.enabled = true;
		textMesh.text = t;
		textMesh.renderer.enabled = true;
	}
	
	public void ChangeText(string t)
	{
		textMesh.text = t;
	}
}
