/*
 * Starts a shark off screen at x = -25 or 25. Only while lit and during play, it turns toward the
 * player's fish and chases it at 4.5 units per second.
 */
using UnityEngine;

public class MovementShark : MonoBehaviour {

	public Transform flashy;
	private int side;

	// Use this for initialization
	void Start () {
		// The int overload of Random.Range excludes the upper bound, so side is 1 or 2.
		side = Random.Range (1, 3);
		if (side == 1) {
			transform.position = new Vector3 (-25, 0, 0);
		} else {
			transform.position = new Vector3 (25, 0, 0);
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(TurnLightOnOff.IsLightOn == false || GameOver.IsGameOver == true)
			transform.position = new Vector3(transform.position.x, transform.position.y, 10);
		else
			transform.position = new Vector3(transform.position.x, transform.position.y, 0);

		var target = flashy.position;
		var _direction = (transform.position - flashy.position);

		if (_direction != Vector3.zero && TurnLightOnOff.IsLightOn == true && GameOver.IsGameOver == false) { 
			// _direction points from the fish to the shark, so both parts are negated to get the
			// heading toward the fish.
			float angle = Mathf.Atan2 (-_direction.y, -_direction.x) * Mathf.Rad2Deg;
			if (transform.position.x > flashy.position.x) {
				Quaternion targetRotation = Quaternion.Euler (new Vector3 (180f, 0f, -angle));
				transform.rotation = Quaternion.Slerp (transform.localRotation, targetRotation, Time.deltaTime * 200f);
			} else if (transform.position.x < flashy.position.x) {
				transform.rotation = Quaternion.Slerp (transform.localRotation, Quaternion.AngleAxis (angle, Vector3.forward), Time.deltaTime * 200f);
			}

			transform.position = Vector3.MoveTowards (transform.position, target, Time.deltaTime * 4.5f);
		}
	}
}
