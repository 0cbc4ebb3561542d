/*
 * Blinks an object's material between colorWarn and white. Warn1 flips a toggle and reschedules
 * itself through Invoke, holding colorWarn for 1 s and white for 0.6 s. setWarning(true) cancels
 * pending calls before restarting, so two loops never run at once. setWarning(false) sets white,
 * and the next pending Warn1 then returns without rescheduling.
 */
using UnityEngine;

public class Clignote : MonoBehaviour {

    public Color colorWarn;

    private Renderer myRenderer;

    private bool trigger;

    public bool isWarning = true;
    
    
	void Start () {
		trigger = false;
		 
		myRenderer = GetComponent<Renderer>();

	    if(isWarning)
            Warn1();
	
	}
	
	private void Warn1()
    {
        if (!isWarning)
            return;

        trigger = !trigger;
        if (trigger)
        {
            changeColor(colorWarn);
            Invoke("Warn1",1f);
           
        }
        else
        {
            changeColor(Color.white);
            Invoke("Warn1", 0.6f);
        }
    }

    public void setWarning(bool iswarn)
    {
        isWarning = iswarn;
        if (isWarning)
        {
            CancelInvoke();
            Warn1();
        }
        else
        {
            changeColor(Color.white);
        }
    }

    void changeColor(Color colorTmp)
    {
        myRenderer.material.color = colorTmp;
       
    }
}
