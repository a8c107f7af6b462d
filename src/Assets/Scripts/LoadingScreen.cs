using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
	public Texture2D texture;
	
	private static LoadingScreen instance; 
	
	/// <summary>
	/// Keeps one instance across scenes: duplicates destroy themselves, and the first is kept by
	/// DontDestroyOnLoad.
	/// </summary>
	private void Awake()
	{
		// If there is already an instance then delete this one
		if (instance)
		{
			Object.Destroy(gameObject);
			// hide() acts on the existing instance, not this one.
			hide();
			return;
		}
		
		instance = this;
		
		// add a disabled GUITexture component
		gameObject.AddComponent<GUITexture>().enabled = false;
		
		// assign the texture
		this.guiTexture.texture = this.texture;				
		
		// set the position
		transform.position = new Vector3(0.5f, 0.5f, 1.0f);
		
		// make this persist
		Object.DontDestroyOnLoad(this);
	}
	
	// update
	private void Update()
	{
		// The overlay stays up only while a level loads.
		if (!Application.isLoadingLevel)
		{
			hide();
		}
	}
	
	public static void show()
	{
		// if the instance doesn't exist then return
		if (!LoadingScreen.InstanceExists())
			return;
		
		instance.guiTexture.enabled = true;		
	}
	
	public static void hide()
	{
		// if the instance doesn't exist then return
		if (!LoadingScreen.InstanceExists())
			return;
		
		instance.guiTexture.enabled = false;		
	}
	
	private static bool InstanceExists()
	{		
		if (!instance)
		{			
			return false;
		}
		
		return true;
	}
}
