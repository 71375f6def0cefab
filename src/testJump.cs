/*
 * Sets saltando false on hitting a collider tagged "suelo", and true on hitting any other.
 */
using UnityEngine;

public class testJump : MonoBehaviour {

	public bool saltando;

	// Use this for initialization
	void Start () 
	{
	
	}

	void OnCollisionEnter(Collision col)
	{
		print(col.transform.name);

		if(col.collider.tag == "suelo")
		{

			saltando =  false;
		}


		else{
		saltando = true;
		}
	}
}
