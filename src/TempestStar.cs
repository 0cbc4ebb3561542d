/*
 * A collectible star: a layer-8 collider that touches it hides it and gives the parent TempestMain
 * one point.
 */
using UnityEngine;

public class TempestStar : MonoBehaviour
{
    TempestMain myMission;

	void Start ()
    {
        myMission = (TempestMain)transform.parent.GetComponent(typeof(TempestMain));
	}

    void OnTriggerEnter(Collider check)
    {

        if (check.gameObject.layer == 8)
        {
            // Deactivating the star first keeps it from being collected twice.
            gameObject.SetActive(false);
            myMission.getStar();
        }
    }
}
