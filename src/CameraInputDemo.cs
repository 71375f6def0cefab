/*
 * Starts a spline walker and holds it paused; while it is paused, the Up arrow resumes it and a
 * box on the right of the screen shows infoText, which ShowInformation can replace.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class CameraInputDemo : MonoBehaviour 
{
	SWS.splineMove myMove;
	public string infoText = "Welcome to this customized input example";
	
	void Start () 
	{
		myMove = gameObject.GetComponent<SWS.splineMove>();
		myMove.StartMove();
		myMove.Pause(0f);
	}
			
	void Update () 
	{
		if(myMove.tween == null || myMove.tween.IsPlaying())
			return;
	
		if(Input.GetKeyDown(KeyCode.UpArrow))
			myMove.Resume();
	}
	
	void OnGUI()
	{
		if(myMove.tween != null && myMove.tween.IsPlaying())
			return;
		
		GUI.Box(new Rect(Screen.width-150, Screen.height/2, 150, 100), "");
		Rect rect = new Rect(Screen.width-130, Screen.height/2+10, 110, 90);
		GUI.Label(rect, infoText);		
	}
	
	public void ShowInformation(string text)
	{
		infoText = text;
	}
}
