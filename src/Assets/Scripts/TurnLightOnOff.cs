/*
 * Toggles both lights with the right mouse button and swaps the fish's animator between dark, lit
 * and bite controllers. The shared IsLightOn flag gates eating, shark chasing and which z the
 * other fish sit at.
 */
using UnityEngine;

public class TurnLightOnOff : MonoBehaviour {

	public static bool isLightOn = false;
	public Light firstLight, secondLight;
	private float time;
	private float lastClickedTime;
	private float currentTime;
	public Sprite LightedFish;
	public SpriteRenderer sr;

	public Animator anime;
	public RuntimeAnimatorController flashyDark;
	public RuntimeAnimatorController flashyLight;
	public RuntimeAnimatorController flashyBite;

	public AudioSource audioSource;
	
	public static bool IsLightOn {
		get{ return TurnLightOnOff.isLightOn;}
		set{ TurnLightOnOff.isLightOn = value;}
	}


	// Use this for initialization
	void Start () {
		firstLight.intensity = 0;
		secondLight.intensity = 0;
		lastClickedTime = 0;
	}
	
	// Update is called once per frame
	void Update () {

		if (GameOver.IsGameOver == false) {

			// time runs at two thirds of real time and is the clock for every delay below.
			time += Time.deltaTime / 1.5f;
			// lastClickedTime of 0 means the light is off; this branch can fire only after 0.2
			// units of time have passed.
			if (Input.GetMouseButton (1) && time > 0.2f && lastClickedTime == 0) {
					audioSource.Play ();
					firstLight.intensity = 8;
					secondLight.intensity = 8;
					IsLightOn = true;
					lastClickedTime = time;
				}
			

			if (IsLightOn == true) {

				if(CollidingOtherFishes.IsBite == true)
				{
					currentTime = time;
					anime.runtimeAnimatorController = flashyBite;
					CollidingOtherFishes.IsBite = false;
				}
				else
				{
					// After a bite, the bite animation stays until time passes currentTime by 0.2,
					// about 0.3 seconds.
					if(time> currentTime + 0.2f)
					{
						anime.runtimeAnimatorController = flashyLight;
					}
					
					// The light can turn off no sooner than 0.1 units, about 0.15 seconds, after
					// turning on.
					if (Input.GetMouseButton (1) && time > lastClickedTime + 0.1f) {
						audioSource.Play ();
						firstLight.intensity = 0;
						secondLight.intensity = 0;
						IsLightOn = false;
						time = 0;
						currentTime = 0;
						lastClickedTime = 0;
					}
				}
			} else {
				anime.runtimeAnimatorController = flashyDark;
			}
		} else {
			firstLight.intensity = 0;
			secondLight.intensity = 0;
		}
	}
}
