/*
 * A collectible star. When a layer 8 collider enters it, the star hides itself and reports to the
 * CheckMain on its parent.
 */
using UnityEngine;

public class CheckStar : MonoBehaviour {

    CheckMain myMission;

    void Start()
    {
        myMission = (CheckMain)transform.parent.GetComponent(typeof(CheckMain));
    }

	void OnTriggerEnter (Collider check) 
    {
        if(check.gameObject.layer == 8)
        {
            // Deactivating the star stops any further trigger, so each star is counted once.
            gameObject.SetActive(false);
             myMission.getStar();
        }
    }

   
}
