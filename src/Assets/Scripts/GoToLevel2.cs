using UnityEngine;

public class GoToLevel2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
		if(Input.GetMouseButton(0) || Input.GetMouseButton(1)) {

			// The overlay persists and hides itself once loading finishes.
			LoadingScreen.show();
			Application.LoadLevel("SceneOne");

		}

	}
}
