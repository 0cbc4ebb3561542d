/*
 * Shows thisGameobject only while the player is more than 1250 units from the origin on x or z,
 * for example at x = 1300. isActive remembers the state so SetActive runs only on a change, and
 * nothing is updated unless Config.refreshObjectQuality is set.
 */
using UnityEngine;

public class ManageLimit : MonoBehaviour {

	private Transform player;
    public GameObject thisGameobject;

    private  bool isActive;

    void Start()
    {
        player = GameObject.Find("Player").transform;
        isActive = true;
    }
	
	void Update () {
		
		if(!Config.refreshObjectQuality)
			return;
		bool activate=(Mathf.Abs(player.position.x) > 1250 || Mathf.Abs(player.position.z) > 1250);
		
		if(!isActive && activate)
		{
			isActive=true;
			 thisGameobject.SetActive(true);
		}
		 else
			 if(isActive && !activate )
			{
			isActive=false;
			thisGameobject.SetActive(false);
		}	 
	}
	
}
