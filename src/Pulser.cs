/*
 * Marks a position with a looping pulse. MoveToAndPlay stops any running tweens and jumps to the
 * new position at the small end scale with alpha 0. Pulse then loops the scale back up to the
 * original over 2 × speed seconds and ping-pongs alpha towards 1 every speed seconds. Reset stops
 * the tweens and returns to the starting position.
 */
using UnityEngine;

public class Pulser : MonoBehaviour
{
    Vector3 initialScale, endScale;

    Vector3 initialPos;

    public float speed = 1f;

    void Start()
    {
        initialPos = transform.position;
        initialScale = transform.localScale;
        // A scale of (1, 1, 1) gives an endScale of (0.2, 0.2, 0.2).
        endScale = initialScale / 5;
        transform.localScale = endScale;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Reset()
    {
        transform.position = initialPos;
        iTween.Stop(gameObject);
    }

    public void Pulse()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("x", initialScale.x, "y", initialScale.y, "z", initialScale.z, "time", 2 * speed, "easetype", iTween.EaseType.easeOutSine, "looptype", iTween.LoopType.loop));

        iTween.ColorTo(gameObject, iTween.Hash("a", 1f, "time", speed, "easetype", iTween.EaseType.easeOutSine, "looptype", iTween.LoopType.pingPong));
    }

    public void MoveToAndPlay(Vector3 pos)
    {
        iTween.Stop(gameObject);

        transform.position = pos;
        transform.localScale = endScale;
        Color c = renderer.material.color;
        c.a = 0;
        renderer.material.color = c;

        Invoke("Pulse", 0.001f);
    }
}
