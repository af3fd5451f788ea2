using UnityEngine;

public class ChampNode : MonoBehaviour
{
    public ChampNode parentNode;
    public ChampNode[] childrenNode;
    protected ChampNode siblingNode;
    MeshRenderer sphere;
    public Nationality nation;
    public bool isActive;

    void Awake()
    {
        sphere = GetComponentInChildren<MeshRenderer>();
        if (childrenNode.Length > 0)
        {
            transform.position = new Vector3((childrenNode[0].transform.position.x + childrenNode[1].transform.position.x) / 2, transform.position.y, transform.position.z);
        }
        if (parentNode)
        {
            siblingNode = parentNode.childrenNode[0] == this ? parentNode.childrenNode[1] : parentNode.childrenNode[0];
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// Add a nation to the node and make it active.
    public void AddNation(Nationality n)
    {
        nation = n;
        isActive = true;
    }

    /// Set the appropriate active texture.
    public void PaintNode()
    {
        if (isActive)
        {
            sphere.material.mainTexture = Resources.Load("Graphics/flags/" + nation.flagTextureName, typeof(Texture2D)) as Texture2D;
        }
    }
}
