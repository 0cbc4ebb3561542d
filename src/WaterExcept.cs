/*
 * Counts layer-8 colliders inside this trigger; exceptWater stays true until every one that
 * entered has left.
 */
using UnityEngine;

public class WaterExcept : MonoBehaviour {

	public bool exceptWater;
	int nbCol;

	void OnTriggerEnter(Collider check)
	{
		if (check.gameObject.layer == 8)
		{
			nbCol++;
			exceptWater = true;
		}
	}

	void OnTriggerExit(Collider check)
	{
		if (check.gameObject.layer == 8)
		{
			nbCol--;
			if (nbCol == 0)
				exceptWater = false;
		}
	}

}
