/*
 * Spawns small fish endlessly from a coroutine. Each round picks the left or right edge, spawns
 * one fish at a random height, then waits spawnWait plus waveWait.
 */
using UnityEngine;
using System.Collections;

public class SmallFishesSpawn : MonoBehaviour {

	public static float spawnWait;
	public float startWait;
	public float waveWait;
	public GameObject smallFish;
	public Vector3 spawnValues;
	public int enemyCount;

	public static float SpawnWait {
		get{ return SmallFishesSpawn.spawnWait;}
		set{ SmallFishesSpawn.spawnWait = value;}
	}
	
	// Use this for initialization
	void Start () {
		SpawnWait = 0.75f;
		startWait = 0;
		waveWait = 0.2f;
		enemyCount = 30;
		StartCoroutine (SpawnWaves ());
	}

	IEnumerator SpawnWaves () {
		yield return new WaitForSeconds (startWait);

		while (true) {

			int side = Random.Range (1, 3);

			switch(side)
			{
			case 1:
				// Min and max x are equal, so x is fixed at the edge and only y varies.
				SpawnFish(-10, -10, -4.5f, 4.5f, 0f);
				yield return new WaitForSeconds(spawnWait);
				yield return new WaitForSeconds(waveWait);
				break;
			case 2:
				// A Y rotation of 180 makes FishMovement send this fish left, from x = 10 toward
				// -15.
				SpawnFish(10, 10, -4.5f, 4.5f, 180f);
				// With the values set in Start, each round takes 0.75 + 0.2 = 0.95 seconds.
				yield return new WaitForSeconds(spawnWait);
				yield return new WaitForSeconds(waveWait);
				break;
			}
		}
	}

	private void SpawnFish(float minX, float maxX, float minY, float maxY, float rotationY)
	{
		Vector3 spawnPosition = new Vector3 (Random.Range (minX, maxX), Random.Range (minY, maxY), 0.0f);
		Quaternion spawnRotation = Quaternion.Euler (0.0f, rotationY, 0.0f);
		Instantiate (smallFish, spawnPosition, spawnRotation);
	}

}
