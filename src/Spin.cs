/*
 * Rotates the object each frame around every flagged axis by speed degrees, not scaled by frame
 * time. It can deactivate itself after disableTime, and setting reset snaps it back to the
 * rotation saved in Start.
 */
using UnityEngine;

public class Spin : MonoBehaviour {

	public bool left;
	public bool right;
	public bool up;
	public bool down;
	public bool fwd;
	public bool back;
	public bool disableIn;
	public bool reset;

	public float speed = 2f;
	public float disableTime = 3f;
	Quaternion originalRotation;

	// Use this for initialization
	void Start () {

		if(disableIn)
		{
			Invoke("TurnOff",disableTime);
		}



		// Setting reset in the inspector restores this rotation once; Update then clears the flag.
		originalRotation = transform.rotation;
	
	}
	
	// Update is called once per frame
	void Update () {

		if(left)
		{

			transform.Rotate(Vector3.left * speed);
		}


		if(right)
		{
			
			transform.Rotate(Vector3.right * speed);
		}


		if(up)
		{
			
			transform.Rotate(Vector3.up  * speed);
		}


		if(down)
		{
			
			transform.Rotate(Vector3.down  * speed);
		}


		if(back)
		{
			
			transform.Rotate(Vector3.back  * speed);
		}


		if(fwd)
		{
			
			transform.Rotate(Vector3.forward  * speed);
		}


		if(reset)
		{
			reset = false;
			ResetPosition();
		}
	}

	void TurnOff()
	{

		gameObject.SetActive(false);

	}

	void ResetPosition()
	{

		transform.rotation = originalRotation;

	}
}
