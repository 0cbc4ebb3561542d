/*
 * Counts the traffic cars smashed during a demolition mission. While it exists it is
 * Config.mDemolitionCar, and each CarDestroyed adds one to Config.currentScore ("Destroyed Cars").
 */
using UnityEngine;

public class DemolitionCar : MonoBehaviour {

	void Awake()
	{
		Config.mDemolitionCar = this;
		Config.currentScore = 0;
	}

	void OnDestroy()
	{
		if (Config.mDemolitionCar == this)
			Config.mDemolitionCar = null;
	}

	public void CarDestroyed()
	{
		Config.currentScore++;
	}
}
