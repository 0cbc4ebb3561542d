/*
 * Toggles every object in allActive when the player crosses Config.ObjectDistance × DistanceMult,
 * for example 600 for 300 × 2. isActive makes SetActive run only on a change, and a distance equal
 * to the limit counts as far.
 */
using UnityEngine;

public class ManageObjectDetail : MonoBehaviour {

	private Transform player;
    private Transform thisTransform;
	
	public GameObject[] allActive;
	

    private bool isActive;
	public float DistanceMult=1;
	
    void Start()
    {
        thisTransform = transform;
        player = GameObject.Find("Player").transform;
        isActive = true;
    }
	
	void Update () {
		
		if(!Config.refreshObjectQuality)
			return;

		float distance = Utils.DistanceFast(player.position , thisTransform.position);
		
		if(!isActive && distance < Config.ObjectDistance*DistanceMult)
		{
			isActive=true;
			ActiveAll(true);
		}
		 else
			 if(isActive && distance >= Config.ObjectDistance*DistanceMult )
			{
			isActive=false;
			ActiveAll(false);
		}
	}
	
	void ActiveAll(bool yes)
	{
		foreach(GameObject g in allActive)
		{
			g.SetActive(yes);
		}
	}
}
