/*
 * Each frame blends the renderer's color from colorStart to colorEnd and back.
 */
using UnityEngine;

public class Glow : MonoBehaviour
{
    public Color colorStart = Color.red;
    public Color colorEnd = Color.green;
    public float duration = 1.0f;

    void Start()
    {

    }

    void Update()
    {
        // PingPong runs from 0 to duration and back; with duration 1 at time 1.5 it gives 0.5, so
        // lerp is 0.5.
        float lerp = Mathf.PingPong(Time.time, duration) / duration;
        renderer.material.color = Color.Lerp(colorStart, colorEnd, lerp);
    }
}
