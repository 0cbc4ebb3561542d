/*
 * A checkpoint ring linked into a chain by nextCheck, colored color1 while active and color2
 * otherwise. Start chooses whom to notify by mission type: CheckMain for types 5 and 33 (the
 * helicopter tutorial), RaceCheckpoint for type 24, both found on the object named "Mission". An
 * active ring entered on layer 8 reports the pass, while layer 11 entries record each AI car.
 */
using UnityEngine;
using System.Collections.Generic;



public class CheckWarn : MonoBehaviour {

	Material thisMaterial;
	Material childMaterial;

	private CheckMain myCheckmain;
    private RaceCheckpoint myRace;
    public CheckWarn nextCheck;
   public CheckWarn previousCheck;

    /// <summary>
    /// Each AI car is added at most once, and nothing here clears the list.
    /// </summary>
    public List<AICarController> AIPassCheckByTour = new List<AICarController>();

    public Color color1;
	public Color color2;
	public bool isActive = false;

    void Awake()
    {
		// Reading .material gives this ring its own material instance, so recoloring it leaves
		// other rings unchanged.
		thisMaterial = GetComponent<Renderer>().material;
		if (transform.Find("torusgrand"))
		{
			childMaterial = transform.Find("torusgrand").GetComponent<Renderer>().material;
		}

		thisMaterial.color = color2;
		if (childMaterial)
		{
			childMaterial.color = color2;
		}
		

		// Every ring starts inactive but visible, so only a ring that a controller starts can
		// validate a pass.
		stopClignote(false);
	}

	void Start()
   {
		if(Config.currentMISSION.Type == Config.typeCheckpoint || Config.currentMISSION.Type == Config.typeTutorial)
		{
			myCheckmain = (CheckMain) GameObject.Find("Mission").GetComponent(typeof(CheckMain));
		}
		else if(Config.currentMISSION.Type == Config.typeRace)
		{
			myRace = (RaceCheckpoint) GameObject.Find("Mission").GetComponent(typeof(RaceCheckpoint));
		}
	}

   
   
	public void stopClignote(bool desactive)
    {
		isActive = false;

		thisMaterial.color = color2;
		if (childMaterial)
		{
			childMaterial.color = color2;
		}
		
		// With false the ring stays visible in its idle color, and with true it is hidden.
		gameObject.SetActive(!desactive);
		
    }

	public void startClignote()
    {
		isActive = true;
		thisMaterial.color = color1;
		if (childMaterial)
		{
			childMaterial.color = color1;
		}
		
	}
	

	void OnTriggerEnter (Collider check) 
    {
       // isActive keeps the player from validating rings out of order, while AI cars are recorded
       // whatever the state.
       if (isActive && check.gameObject.layer == 8)
       {
           if(myCheckmain)
           {
            myCheckmain.validCheckPoint();
           }
           else if(myRace)
           {
               myRace.validCheckPoint();
           }
           
       }
       else if (check.gameObject.layer == 11)
       {
           AICarController aiCar = check.transform.GetComponentInParent<AICarController>();
           if (!AIPassCheckByTour.Contains(aiCar))
           {
               AIPassCheckByTour.Add(aiCar);   
           }
       }

    }
	

   
}
