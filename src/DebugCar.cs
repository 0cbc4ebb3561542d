/*
 * In Awake, selects the first mission in Config.AllMissions with Id 1 as the current mission; if
 * none matches, currentMISSION is left unchanged.
 */
using UnityEngine;

public class DebugCar : MonoBehaviour {

	void Awake(){
		for (int z = 0; z<Config.AllMissions.Count;z++)
		{
			if(Config.AllMissions[z].Id == 1)
			{
				Config.currentMISSION = Config.AllMissions[z];
				break;
			}
			
		}
		
	}

	void Update () {

	}
}
