/*
 * Scrubs a paused spline tween by hand: the arrow keys move progress along the tween's time,
 * clamped to 0..duration, and the animator's Speed is set only while moving between the ends.
 */
using UnityEngine;
using DG.Tweening;

public class PathInputDemo : MonoBehaviour 
{
	public float progress;
	public float speedMultiplier = 10f;
	SWS.splineMove move;
	
	Animator animator;
	
	void Start () 
	{
		animator = GetComponent<Animator>();
		move = GetComponent<SWS.splineMove>();
		move.StartMove();
		move.Pause(0f);
		progress = 0;
	}
			
	void Update () 
	{
		// speedMultiplier 10 gives m = 0.1, so progress moves 1 second of tween per real second
		// (deltaTime × 10 × 0.1).
		float m = speedMultiplier / 100;
		float duration = move.tween.Duration();
		
		if(Input.GetKey("right"))
		{
			progress += Time.deltaTime * 10 * m;
			progress = Mathf.Clamp(progress, 0 , duration);
			move.tween.fullPosition = progress;
		}
		if(Input.GetKey("left"))
		{
			progress -= Time.deltaTime * 10 * m;
			progress = Mathf.Clamp(progress, 0 , duration);
			move.tween.fullPosition = progress;
		}
		
		if((Input.GetKey("right") || Input.GetKey("left")) 
		&& (progress != 0 && progress != duration))
			animator.SetFloat("Speed", move.speed);
		else
			animator.SetFloat("Speed", 0);
	}
	
	void LateUpdate()
	{
		if(Input.GetKey("left"))
		{	
			Vector3 localEuler = transform.localEulerAngles;
			// Adds 180 degrees of local yaw in each frame that left is held.
			localEuler.y += 180;
			transform.localEulerAngles = localEuler;
		}

	}

	
}
