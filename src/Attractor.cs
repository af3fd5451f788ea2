/*
 * Pulls a ragdoll toward this object each physics step with forces proportional to the offset: the
 * hips at full strength, left and right at a quarter. For example, an offset of 0.1 gives 60 and
 * 15.
 */
using UnityEngine;

public class Attractor : MonoBehaviour {
	
	public float strength = 600f;
	
	public Rigidbody[] attractedBodies;
	public Rigidbody hips;
	public Rigidbody left;
	public Rigidbody right;
	
	private Vector3 distance;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void FixedUpdate()
	{
		distance = transform.position - hips.position;
		hips.AddForce(distance * strength);
		distance = transform.position - left.position;
		left.AddForce(distance * strength / 4);
		distance = transform.position - right.position;
		right.AddForce(distance * strength / 4);
	}
}
