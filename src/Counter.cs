using UnityEngine;

public class Counter : MonoBehaviour {

	private float time;
	private bool count;
	private TextMesh tm;

	// Use this for initialization
	void Awake () {
		tm = GetComponent<TextMesh> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (count) {
			tm.text = "" + (Time.time - time);
		}	
	}

	/// <summary>
	/// Passing true restarts from zero. Passing false freezes the last shown value.
	/// </summary>
	public void Count(bool en)
	{
		if (en) {
			time = Time.time;
			tm.text = "0";
		}
		count = en;
	}
}
