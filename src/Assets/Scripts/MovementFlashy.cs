/*
 * Moves the player's fish toward the last left-click and turns it to face there, clamped to the
 * screen. After game over it drifts up when starved or down otherwise.
 */
using UnityEngine;

public class MovementFlashy : MonoBehaviour {

	private float speed;
	private float rotationSpeed;
	private float mouseX;
	private float mouseY;
	private float angle;
	public Vector3 target;
	private Vector3 lookPos;
	public Vector3 _direction;
	public Vector3 down; 
	public Quaternion _lookRotation;
	public Light lightSource;

	// Use this for initialization
	void Start () {
		speed = 4.5f;
	}
	
	// Update is called once per frame
	void Update () {

		if (GameOver.IsGameOver == false) {

			if (Input.GetMouseButton (0)) {
				target = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				target.z = transform.position.z;

				var newPosition = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, -0.5f);
				lookPos = Camera.main.ScreenToWorldPoint (newPosition);
				lookPos = lookPos - transform.position;
				// angle is the heading in degrees from the fish to the cursor; for example, a
				// cursor offset of (1, 1) gives 45.
				angle = Mathf.Atan2 (lookPos.y, lookPos.x) * Mathf.Rad2Deg;
			}

			// The 0.8 dead zone stops the fish once it is that close on both axes, so it rests
			// near the target.
			if (Mathf.Abs (transform.position.x - target.x) > 0.8f || Mathf.Abs (transform.position.y - target.y) > 0.8f) {

				if (transform.position.x > target.x) {
					// Moving left, the fish is flipped 180 degrees about X, which reverses the
					// sense of Z rotation, so -angle is used.
					Quaternion targetRotation = Quaternion.Euler (new Vector3 (180f, 0f, -angle));
					transform.rotation = Quaternion.Slerp (transform.localRotation, targetRotation, Time.deltaTime * 200f);
				} else if (transform.position.x < target.x) {
					transform.rotation = Quaternion.Slerp (transform.localRotation, Quaternion.AngleAxis (angle, Vector3.forward), Time.deltaTime * 200f);
				}

				transform.position = Vector3.MoveTowards (transform.position, target, speed * Time.deltaTime);
			}

			transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.2f, 8.2f), Mathf.Clamp (transform.position.y, -4.5f, 4.5f), 0); 
		} else {

			if(GameLogics.Hunger < 1)
				down = new Vector3(transform.position.x, 5, 0);
			else
				down = new Vector3(transform.position.x, -4, 0);
			transform.position = Vector3.MoveTowards(transform.position, down, Time.deltaTime * (speed/2));
		}
	}
}
