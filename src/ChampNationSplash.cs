using UnityEngine;

public class ChampNationSplash : MonoBehaviour
{
    public TextMesh tms;
    public MeshRenderer ren;

    // Use this for initialization
    void Start()
    {
        enabled = false;

    }

    public void SetNation(Nationality n)
    {
        tms.text = n.name;
        ren.material.color = Color.white;
        ren.material.mainTexture = Resources.Load("Graphics/flags/" + n.flagTextureName, typeof(Texture2D)) as Texture2D;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
