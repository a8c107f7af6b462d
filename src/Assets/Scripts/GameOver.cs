/*
 * Reacts to the shared game-over flag by showing the starved sprite when hunger ran out and
 * showing the restart prompt. On R it resets score, hunger, game over and light before reloading
 * the scene.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	
	private static bool isGameOver;
	public SpriteRenderer sr;
	public SpriteRenderer RestartRenderer;
	public Sprite hungryDead;
	public Animator animator;

	public static bool IsGameOver {
		get{ return GameOver.isGameOver;}
		set{ GameOver.isGameOver = value;}
	}


	// Update is called once per frame
	void Update () {
		if (GameOver.IsGameOver && GameLogics.Hunger < 2) {
			animator.enabled = false;
			sr.sprite = hungryDead;
		}

		if (GameOver.IsGameOver) {
            RestartRenderer.enabled = true;
            if(Input.GetKeyDown(KeyCode.R))
			{
                // Statics keep their values across the reload, so they are reset here by hand.
                GameLogics.Score = 0;
                GameLogics.Hunger = 100;
                GameOver.IsGameOver = false;
                TurnLightOnOff.IsLightOn = false;
				Application.LoadLevel (Application.loadedLevel);
			}
		}
	}
}
