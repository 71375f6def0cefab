using UnityEngine;

public class Stages : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void LoadMainMenu()
	{

		// Loads the scene at build index 1 in the build settings.
		Application.LoadLevel(1);


	}
}
