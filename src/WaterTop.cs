/*
 * Handles layer-8 trigger contacts: a TopWater collider fails the player's car, while left and
 * right slip-water colliders switch slipping on and off through Ombre. Separate left and right
 * counters make overlapping zones toggle slipping once on first entry and once on last exit.
 * Nothing happens while the child WaterExcept reports exceptWater.
 */
using UnityEngine;

public class WaterTop : MonoBehaviour {
	
	int nbColL;
	int nbColR;

	WaterExcept myTunnel;

	void Awake()
	{
		myTunnel = GetComponentInChildren<WaterExcept>();
	}

	void OnTriggerEnter(Collider check)
	{
		// Only entries are filtered by Config.Step being stepInGame or stepInGameButNotReady; exits are not.
		if (Config.Step != Config.stepInGame && Config.Step != Config.stepInGameButNotReady)
			return;

		if (myTunnel.exceptWater)
			return;

		if (check.gameObject.layer == 8)
		{
			// mort
			if (check.CompareTag("TopWater"))
			{
				Config.MyPlayer.GetComponent<CarPhysics>().FailedWater();
			}
			// gauche
			else if (check.CompareTag("SlipWaterL"))
			{
				if (nbColL == 0)
					Config.MyPlayer.GetComponent<Ombre>().UpdateSlipWater(0, true);

				nbColL++;
			}
			// droite
			else if (check.CompareTag("SlipWaterR"))
			{
				if (nbColR == 0)
					Config.MyPlayer.GetComponent<Ombre>().UpdateSlipWater(1, true);
				
				nbColR++;
			}
		}
	}

	void OnTriggerExit(Collider check)
	{
		if (myTunnel.exceptWater)
			return;
		
		if (check.gameObject.layer == 8)
		{
			if (check.CompareTag("SlipWaterL"))
			{
				nbColL--;
				// The clamp keeps an exit whose entry was skipped from driving the counter below
				// zero.
				if (nbColL <= 0)
				{
					nbColL = 0;
					Config.MyPlayer.GetComponent<Ombre>().UpdateSlipWater(0, false);
				}
			}
			else if (check.CompareTag("SlipWaterR"))
			{
				nbColR--;
				if (nbColR <= 0)
				{
					nbColR = 0;
					Config.MyPlayer.GetComponent<Ombre>().UpdateSlipWater(1, false);
				}
			}
		}
	}
}
