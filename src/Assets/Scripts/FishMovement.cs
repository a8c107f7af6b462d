/*
 * Swims a spawned small fish sideways at 1.5 units per second and destroys it after 20 seconds.
 */
using UnityEngine;

public class FishMovement : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Destroy(gameObject, 20);
	}
	
	// Update is called once per frame
	void Update () {

		if(TurnLightOnOff.IsLightOn == false || GameOver.IsGameOver == true)
			transform.position = new Vector3(transform.position.x, transform.position.y, 10);
		else
			transform.position = new Vector3(transform.position.x, transform.position.y, 0);

		// rotation.y is a quaternion component, not degrees: a fish spawned with Y 180 has about 1
		// and heads to x = -15, while Y 0 gives 0 and heads to x = 15.
		if(transform.rotation.y >= 0.8f)
		transform.position = Vector3.MoveTowards (transform.position, new Vector3 (-15f, transform.position.y, transform.position.z), Time.deltaTime * 1.5f);
		else
		transform.position = Vector3.MoveTowards (transform.position, new Vector3 (15f, transform.position.y, transform.position.z), Time.deltaTime * 1.5f);

	}
}
