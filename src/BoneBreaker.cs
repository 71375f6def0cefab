/*
 * Turns hard hits on a body part into pain on the Thrower and plays a random hit clip on the main
 * camera's AudioSource, never cutting off a clip already playing.
 */
using UnityEngine;

public class BoneBreaker : MonoBehaviour {

	public GameObject smackEffect;
	public Thrower thrower;
	public AudioClip[] hits;
	public AudioSource aSource;

	private float maxPain = 0.06f;

	// Use this for initialization
	void Start () {

		thrower = GameObject.FindGameObjectWithTag("Thrower").GetComponent<Thrower>();
		aSource = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>();
	}

	void OnCollisionEnter(Collision col){
		// Impacts at relative speed 0.06 or less are ignored; above that, the speed itself is
		// passed on as the pain amount.
		if(col.relativeVelocity.magnitude > maxPain){
			thrower.AddPain(col.relativeVelocity.magnitude);

			if(!aSource.isPlaying){
				aSource.clip = hits[Random.Range(0, hits.Length)];
				aSource.Play();
			}
		}
	}
}
