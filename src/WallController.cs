/*
 * Rebuilds the defensive wall with a given number of members, destroying the previous ones and
 * placing fresh prefab copies in a row centred on this object.
 */
using UnityEngine;

public class WallController : MonoBehaviour {
	
	public WallMember memberPrefab;
	private WallMember[] members;
	private int currentMemberNum;
	private float padding = 0.4f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ChangeMemberNum(int num)
	{
		if(members!=null)
		{
			for (int i=0; i<currentMemberNum; i++) 
			{
				Destroy(members[i].gameObject);
			}
		}
		
		members = new WallMember[num];
		currentMemberNum = num;
		
		float addition = memberPrefab.collider.bounds.extents.z;
		
		// Spacing is the collider's z extent plus padding; for example, 3 members, extent 0.1 and
		// padding 0.4 give spacing 0.5 and x positions −0.5, 0 and 0.5. A count of 0 creates no
		// members.
		Vector3 pos = new Vector3(-(currentMemberNum-1)*(addition+padding)/2,0,0);
			
		for(int i=0; i<num;i++)
		{
			WallMember mem = (WallMember)Instantiate(memberPrefab);
			mem.transform.parent = transform;
			mem.name = "WallMember " + i;
			mem.transform.localPosition = pos;
			members[i] = mem;
			pos.x += addition + padding;
		}
	}
}
