/*
 * Plays the trophy celebration. PlaySplash flips the sign of the splash's local z and, over 3
 * seconds, scales the trophy down from five times its size while spinning it and fading it in.
 * Every child TextMesh gathered in Awake fades in after 4 seconds. At 3 seconds PartTwo shakes the
 * main camera and starts the particles.
 */
using UnityEngine;

public class WinnerSplash : MonoBehaviour {

    public GameObject trophy;
    public ParticleSystem particles;

    public TextMesh[] tms;

    void Awake()
    {
        tms = GetComponentsInChildren<TextMesh>();

    }
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PlaySplash()
    {
        Helper.FlipLocalCoord(transform, "z");

        iTween.ScaleFrom(trophy, trophy.transform.localScale * 5, 3);
        iTween.RotateBy(trophy, new Vector3(0, 0, 2), 3);
        iTween.FadeFrom(trophy, 0, 3);
        
        foreach (TextMesh tm in tms)
        {
            iTween.FadeFrom(tm.gameObject, iTween.Hash("amount", 0f, "time", 1f, "delay", 4f));
        }

        Invoke("PartTwo", 3);
    }

    void PartTwo()
    {
        iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 3);
        particles.Play();
    }

}
