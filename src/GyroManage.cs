/*
 * Switches one or two beacon lights and an optional siren together. It keeps isActive in step with
 * what was last applied.
 */
using UnityEngine;

public class GyroManage : MonoBehaviour
{
    public Gyrophare gyro1;
    public Gyrophare gyro2;
    public Siren audioSiren;
    private ManageGUI myGui;


    public bool isActive;
    // Use this for initialization
    void Awake () {

		if (GameObject.Find("GuiControl"))
		{

		    myGui = (ManageGUI) GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));	

		}
	}
	
 
	/// <summary>
	/// Applies the inspector value of isActive at startup.
	/// </summary>
	void Start () {
		SetForceGyro ( isActive );
 	}

	/// <summary>
	/// Flips the current state and returns the new one; gyro2 and audioSiren may be null.
	/// </summary>
	public bool SetGyro () 
	{
	    if (isActive == false) {

		gyro1.SetActive(true);
		if (gyro2 != null) 
		    gyro2.SetActive(true);

		if (audioSiren != null) 
		    audioSiren.Play();

	    }
	    else {
		
		gyro1.SetActive(false);
		if (gyro2 != null) 
		    gyro2.SetActive(false);

		if (audioSiren != null) 
		    audioSiren.Stop();

	    }

	    isActive = ! isActive;

		return isActive;
	}

	public void SetForceGyro ( bool onoff  ) 
	{
	    if (myGui != null) {
		// Skipped when no "GuiControl" object was found in Awake.
		myGui.RefreshBreakTexture(!onoff);		
	    }

		gyro1.SetActive ( onoff );

		if (gyro2 != null)
			gyro2.SetActive ( onoff );

		if (audioSiren != null) {
		    if ( onoff ) 
			audioSiren.Play();
		    else
			audioSiren.Stop();

		}

		isActive = onoff;
	}

}
