/*
 * Eats small fish and dies to sharks on trigger contact, but only while the light is on.
 */
using UnityEngine;

public class CollidingOtherFishes : MonoBehaviour {

	private static bool isBite;
	public AudioSource bite;
	public Animator anime;
	public RuntimeAnimatorController flashyDead;

	public static bool IsBite {
		get{ return CollidingOtherFishes.isBite;}
		set{ CollidingOtherFishes.isBite = value;}
	}

	// Use this for initialization
	void Start () {
		IsBite = false;
	}
	
	void OnTriggerStay2D(Collider2D other) {

		// Hunger can rise above 100 here; GameLogics.Update clamps it back.
		if(other.transform.tag == "SmallerFish" && TurnLightOnOff.IsLightOn == true && GameOver.IsGameOver==false) {
			++GameLogics.Score;
			GameLogics.Hunger += 20;
			bite.Play ();
			// TurnLightOnOff reads this flag to play the bite animation, then clears it.
			IsBite = true;
			Destroy(other.gameObject);
		}

		if(other.transform.tag == "Shark" && TurnLightOnOff.IsLightOn==true) {
			bite.Play ();
			anime.runtimeAnimatorController = flashyDead;
			GameOver.IsGameOver = true;
		}
	}
}
