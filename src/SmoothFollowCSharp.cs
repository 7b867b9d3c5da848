using UnityEngine;




[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollowCSharp : MonoBehaviour

{

	

	// The target we are following

	public Transform target;

	public GameObject tempObj;

	// The distance in the x-z plane to the target

	public float distance = 6.0f;

	// the height we want the camera to be above the target

	public float height = 1.5f;

	public float heightDamping = 2.0f;

	public float rotationDamping = 3.0f;



	

	/// <summary>
	/// Follows behind the target at a fixed distance, easing height and yaw toward the target each
	/// frame.
	/// </summary>
	void  LateUpdate (){

	
		// Looked up every frame yet not used for positioning.
		tempObj= GameObject.FindGameObjectWithTag("Pivot");

		
		if (!target)

			return;



		// Calculate the current rotation angles

		float wantedRotationAngle = target.eulerAngles.y;

		// Only yaw and height are damped; the position on the x-z plane follows exactly.
		float wantedHeight = target.position.y + height;


		float currentRotationAngle = transform.eulerAngles.y;

		float currentHeight = transform.position.y;



		// Damp the rotation around the y-axis

		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);



		// Damp the height

		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);



		// Convert the angle into a rotation

		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		

		// Set the position of the camera on the x-z plane to:

		// distance meters behind the target 

		transform.position = target.position;

		// Moves back along the damped heading, e.g. with yaw 0 and distance 6 the camera sits 6
		// units behind on z.
		transform.position -= currentRotation * Vector3.forward * distance;



		// Set the height of the camera

		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
	
		
		// Always look at the target

		transform.LookAt (target);

	}

}
