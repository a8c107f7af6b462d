/*
 * Owns the shared Hunger and Score values. Update drains hunger each frame, clamps it to 0–100 and
 * ends the game below 1. OnGUI shows hunger on a slider whose fill is green, or blinks red and
 * black below 35. On game over the stored high score is shown and then updated through
 * PlayerPrefs.
 */
using UnityEngine;

using UnityEngine.UI;

public class GameLogics : MonoBehaviour {

	private static float hunger;
	private float currentHungerGUI;
	public GUIText scoreText, highScoreText;
	private static int score;
	GUIStyle currentStyle = null;

	public Slider slider;
	public Image fill;

	int counter;

	public static float Hunger {
		get{ return GameLogics.hunger;}
		set{ GameLogics.hunger = value;}
	}

	public static int Score {
		get{ return GameLogics.score;}
		set{ GameLogics.score = value;}
    }

	// Use this for initialization
	void Start () {
		Hunger = 100;
		currentStyle = null;
		scoreText.text = "0";
		highScoreText.text = string.Empty;
		fill.color = Color.green;
	}
	
	public void OnGUI() {
		currentHungerGUI = Hunger;

		if (Hunger < 35) {
			// counter steps once per OnGUI call, so the colour toggles every tenth call; the fill
			// is still green at 0, is forced black at 10, and then alternates red and black.
			if(counter %10 == 0) {
				if(fill.color == Color.red || counter == 10)
				{
					fill.color = Color.black;
				}
				else if(fill.color == Color.black)
				{
					fill.color = Color.red;
				}
			}
			counter++;

			if(Hunger < 1)
			{
				fill.enabled = false;
			}

		} else if (Hunger > 34) {
			counter = 0;
			fill.color = Color.green;
		}

		// At or below 1 the slider keeps its last value.
		if (Hunger > 1)
		    slider.value = Hunger;

    }

	// Update is called once per frame
	void Update () {
		scoreText.text =  string.Empty + Score;

		if (GameOver.IsGameOver) {
			highScoreText.text = "High Score: " + PlayerPrefs.GetInt ("highscore");
			SetHighscore (Score);
		}

		if(Hunger > 100)
			Hunger = 100;
		else if(Hunger < 1)
			Hunger = 0;

		if (GameOver.IsGameOver == false) {
			if (Hunger < 5)
			    Hunger -= 0.025f;
			else
				Hunger -= 0.15f;
		}

		if(Hunger < 1)
			GameOver.IsGameOver = true;

	}

	private void SetHighscore(int highscore) {
		string key       = "highscore";

		if (PlayerPrefs.HasKey (key)) {
			if (PlayerPrefs.GetInt (key) <= highscore)
			
				// Save the new 'high' score
				PlayerPrefs.SetInt (key, highscore);
			
		} else {
			PlayerPrefs.SetInt (key, highscore); // Save your first high score
		}

		PlayerPrefs.Save();
	}
}
