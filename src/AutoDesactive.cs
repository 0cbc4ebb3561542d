/*
 * Deactivates its GameObject a given number of seconds after SetAutoDesactivate. A new call
 * restarts the delay.
 */
using UnityEngine;

public class AutoDesactive : MonoBehaviour {

	public void SetAutoDesactivate(float delay)
	{
		CancelInvoke("Desactivate");
		Invoke("Desactivate", delay);
	}

	void Desactivate()
	{
		gameObject.SetActive(false);
	}
}
