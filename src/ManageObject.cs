/*
 * Each frame while Config.refreshObjectQuality is set, shows or hides four cached groups of
 * objects by their distance from the main camera. Regular and mission objects use
 * Config.ObjectDistance, mini objects use a third of it (100 when it is 300), and track objects
 * use their own DistanceMax. Mission objects are only updated when no mission is running, so they
 * keep their state during one.
 */
using UnityEngine;

public class ManageObject : MonoBehaviour {

	private Transform player;
	private DistanceObject[] allObjects;
	private DistanceObjectTrack[] allObjectsTrack;
	private DistanceObjectMini[] allObjectsMini;
	private DistanceObjectMission[] allObjectsMission;
	
	void Awake()
	{
		// Found once here; FindObjectsOfType returns only active objects, so objects created later
		// or inactive at this point are never managed.
		allObjects = GameObject.FindObjectsOfType<DistanceObject>();
		allObjectsMini = GameObject.FindObjectsOfType<DistanceObjectMini>();
		allObjectsTrack = GameObject.FindObjectsOfType<DistanceObjectTrack>();
		allObjectsMission = GameObject.FindObjectsOfType<DistanceObjectMission>();
		player = GameObject.Find("Main Camera").transform;
	}
	
	void Update () {
		
		if(!Config.refreshObjectQuality)
			return;
		
		foreach(DistanceObject obj in allObjects)
		{
			// Destroyed entries are skipped in this loop.
			if(obj==null)continue;
			
			float distance = Utils.DistanceFast(obj.transform.position, player.position);
		
			if(distance > Config.ObjectDistance ){obj.gameObject.SetActive(false);}
			else {obj.gameObject.SetActive(true);}
		}
		
		//MINI
		foreach(DistanceObjectMini obj in allObjectsMini)
		{	
			float distance = Utils.DistanceFast(obj.transform.position, player.position);
		
			if(distance > Config.ObjectDistance/3 ){obj.gameObject.SetActive(false);}
			else {obj.gameObject.SetActive(true);}
		}
		//TRACK
		foreach(DistanceObjectTrack obj in allObjectsTrack)
		{
			float distance = Utils.DistanceFast(obj.transform.position, player.position);
		
			if(distance > obj.DistanceMax ){obj.gameObject.SetActive(false);}
			else 
			{
				obj.gameObject.SetActive(true);
			}
		}
		
		if(Config.MissionStep==Config.mstepNone)
		{
			foreach(DistanceObjectMission obj in allObjectsMission)
			{
				float distance = Utils.DistanceFast(obj.transform.position, player.position);		
				if(distance > Config.ObjectDistance ){obj.gameObject.SetActive(false);}
				else {obj.gameObject.SetActive(true);}
			}
		}//end mission 0
		
	}
}
