/*
 * Pools cash prefabs and, once SprayCash is called, drops one from this transform every timer
 * seconds until maximunAmount drops have been made. The pool is topped up to pooledAmount on each
 * enable and kept across disables.
 */
using UnityEngine;
using System.Collections.Generic;

public class CashSpawner : MonoBehaviour {

	public GameObject[] cash;
	public int maximunAmount = 15;
	public float timer = 0.3f;
	public bool cashFlow;
	public int pooledAmount = 20;

	private int amountSprayed;
	private float timerReset;

	private List<GameObject> moneys;

	void OnEnable(){
		// The timer value at enable time becomes the interval that each countdown resets to.
		timerReset = timer;

		if(moneys == null)
			moneys = new List<GameObject>();

		// Starting from the current count tops up an existing pool instead of growing it on every
		// enable.
		for(int i = moneys.Count; i < pooledAmount; i++){
			GameObject g = Instantiate(cash[Random.Range(0, cash.Length)]);
			g.SetActive(false);
			moneys.Add(g);
		}

	}

	void OnDisable(){
		CancelInvoke();
	}

	// Update is called once per frame
	void Update () {
	
		if(cashFlow){

			timer -= 1*Time.deltaTime;

			if(timer <= 0){
				timer = timerReset;
				_SprayCash();

				amountSprayed += 1;
			}

			// Counts spray attempts rather than spawned objects, so a drop with no free pooled
			// object still counts; with 15 drops at 0.3 s the flow stops after about 4.5 s.
			if(amountSprayed >= maximunAmount){
				cashFlow = false;
				amountSprayed = 0;
			}
		}
	}

	void _SprayCash(){
		for(int i = 0; i < moneys.Count; i++){
			// Reuses the first inactive object; its velocity is cleared so earlier motion does not
			// add to the downward push.
			if(moneys[i].activeInHierarchy == false){
				moneys[i].SetActive(true);
				moneys[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
				moneys[i].GetComponent<Rigidbody>().AddForce(Vector3.down*1500);
				moneys[i].transform.position = transform.position;
				moneys[i].transform.rotation = transform.rotation;
				break;
			}
		}
	}

	public void SprayCash(){
		cashFlow = true;
	}
}
