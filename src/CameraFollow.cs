/*
 * Each LateUpdate places the camera behind the target. Its yaw and height ease toward the
 * target's, scaled by the damping values and frame time. The camera then sits distance behind
 * along that yaw and looks at the target.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public Transform target;
	
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	
	void Awake()
	{
		if (audio == null)
		{
			gameObject.AddComponent<AudioSource>();
		}
	}
	
	void LateUpdate () {
		
		if (!target)
			return;
		
		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = target.position.y + height;
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
		
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// The offset uses yaw only, so the target's pitch or roll never tilts the camera. Height
		// is overwritten separately below.
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		
		var newPosition = transform.position;
		newPosition.y = currentHeight;
		transform.position = newPosition;
		
		transform.LookAt (target);
	}
}
