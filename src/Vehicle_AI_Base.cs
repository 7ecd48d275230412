using UnityEngine;

public class Vehicle_AI_Base : Photon.MonoBehaviour
{
	// Components

	[HideInInspector] public Transform ObjectTransform;
	
	[HideInInspector] public GameObject ObjectGameObject;

	[HideInInspector] public Rigidbody ObjectRigidbody;
	
	[HideInInspector] public Collider ObjectCollider; // The root object should have the collider attached.

	// Base

	public virtual void Awake ()
	{
		// Get Components

		ObjectTransform = transform;

		ObjectGameObject = gameObject;
		
		// Reads only this object's own collider, not its children's, and stays null when the root
		// has none.
		ObjectCollider = collider;
	}
	
	public virtual void Start ()
	{

	}
	
	public virtual void Update ()
	{

	}
}
