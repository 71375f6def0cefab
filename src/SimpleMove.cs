using UnityEngine;

public class SimpleMove : MonoBehaviour {

	public float speed = 5f;
	public float offTime = 3f;
	public bool beenCalled;

	// Use this for initialization
	void OnEnable () {

		// Guards against scheduling turnOff twice. OnDisable clears the flag, so each enable
		// schedules exactly one.
		if(!beenCalled)
		{

			beenCalled = true;
			Invoke("turnOff",offTime);
		}
	}


	void OnDisable()
	{

		beenCalled = false;
		CancelInvoke();

	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(  Vector3.left * speed * Time.deltaTime);
	}

	public void turnOff()
	{

		gameObject.SetActive(false);
	}
}
