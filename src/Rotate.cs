/*
 * Spins the object at RotateAngle × RotateSpeed degrees per second; (0,1,0) at speed 10 turns 10°
 * a second about Y.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{

	public Vector3 RotateAngle = Vector3.zero;
	public float RotateSpeed = 10;

	void Update ()
	{

		transform.Rotate (RotateAngle * RotateSpeed * Time.deltaTime);
	}
}
