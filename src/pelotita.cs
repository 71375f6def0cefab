/*
 * Pushes the rigidbody of the object tagged "Player" left or right each frame while the button
 * flags are set. The force is scaled by frame time.
 */
using UnityEngine;

public class pelotita : MonoBehaviour
{


	public bool isLeft;
	public bool isRight;
	public float speed = 10f;
	public Transform player;

	// Use this for initialization
	void Start () 
	{

		player = GameObject.FindGameObjectWithTag("Player").transform;


	}
	
	// Update is called once per frame
	void Update ()
	{

		if(isRight)
		{
		// The component is fetched every frame. With both flags set, the two forces cancel.
		player.GetComponent<Rigidbody>().AddForce (Vector3.right*speed*Time.deltaTime);
			print("Moving Right");
		}


		if(isLeft)
		{
			player.GetComponent<Rigidbody>().AddForce (Vector3.left*speed*Time.deltaTime);
			print("Moving Right");
		}
	}




	public void Left()
	{

		isLeft = true;
	}


	public void Right()
	{
		
		isRight = true;
	}


	public void CancelLeft()
	{
		
		isLeft = false;
	}


	public void CancelRight()
	{
		
		isRight = false;
	}

}
