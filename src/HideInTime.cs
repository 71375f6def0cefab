/*
 * Deactivates its object HideIn seconds after each enable; disabling it first cancels the pending
 * hide.
 */
using UnityEngine;

public class HideInTime : MonoBehaviour {

	public float HideIn = 3;

	void OnEnable () {
		Invoke("HideNow", HideIn);
	}

	void OnDisable () {
		CancelInvoke();
	}

	public void HideNow () {
		this.gameObject.SetActive(false);
	}
}
