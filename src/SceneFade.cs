using UnityEngine;

/// <summary>
/// Fades the scene out through the plane "Main Camera/FaderPlane", then loads the level.
/// </summary>
public class SceneFade : MonoBehaviour
{
    public float fadeTime = 0.5f;
    private string level;

    public void FadeOutAndLoad(string level)
    {
        this.level = level;
        GameObject plane = GameObject.Find("Main Camera/FaderPlane");
        if (plane)
        {
            iTween.FadeTo(plane, 1f, fadeTime);
        }
        Invoke("LoadLevel", fadeTime);
    }

    void LoadLevel()
    {
        Application.LoadLevel(level);
    }
}
