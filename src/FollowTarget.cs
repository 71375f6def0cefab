/*
 * After each frame's movement, places this object above a target and turns it toward the thrown
 * body, the Director's current camera position or the drone. When several look flags are set, the
 * last one applied wins.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour {

	public Vector3 offset = new Vector3(0,7.5f,0);
	public Transform target;
	public Transform drone;
	public int targetNum;
	public bool canFollow;
	public bool lookAt;
	public bool lookAtCamPos;
	public bool lookAtDrone;

	public Thrower thrower;
	
	// LateUpdate is called every frame
	void LateUpdate (){
		if(canFollow)
			transform.position = target.position + offset;

		if(lookAt)
			transform.LookAt(thrower.rbToThrow.transform);

		if(lookAtCamPos)
			transform.LookAt(thrower.director.camPositions[thrower.director.camNum]);

		if(lookAtDrone)
			transform.LookAt(drone);
	}
}
