/*
 * Counts layer-8 colliders inside this trigger and tells the parent TempestMain to enter slow mode
 * on each entry. It asks it to exit only when the count drops to zero.
 */
using UnityEngine;

public class TempestSlowmode : MonoBehaviour
{
    private TempestMain myMission;
    private int nbCol;

	void Start ()
	{
	    // The parent object must carry a TempestMain.
	    myMission = transform.parent.GetComponent<TempestMain>();
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 8)
        {
            nbCol++;
            myMission.EnterSlowMode();
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == 8)
        {
            nbCol--;
            if (nbCol <= 0)
            {
                myMission.ExitSlowMode();
                // Resetting to zero keeps an exit that has no matching entry from driving the
                // count negative.
                nbCol = 0;
            }
        }
    }
}
