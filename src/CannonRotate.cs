/*
 * Fire adds a rotation impulse. Each Update damps it toward zero over roughly one second and
 * rotates every listed transform by what remains.
 */
using System.Collections.Generic;
using UnityEngine;

public class CannonRotate : MonoBehaviour
{
	public List<Transform> RotationObjects;
	public Vector3 RotationAngle;

	private Vector3 RotationForceRef;
	private Vector3 RotationForce;

	public void Fire()
	{
		RotationForce += RotationAngle * Time.deltaTime;
	}

	void Update()
	{
		RotationForce = Vector3.SmoothDamp(RotationForce, Vector3.zero, ref RotationForceRef, 1);
		foreach (Transform obj in RotationObjects)
		{
			obj.transform.Rotate(RotationForce);
		}
	}
}
