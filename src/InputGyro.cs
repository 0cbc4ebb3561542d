/*
 * Turns device tilt into pitch and roll values from -1 to 1, with roll measured against a stored
 * rest angle.
 */
using UnityEngine;
 
public class InputGyro : MonoBehaviour {
	
	public float defaultRoll;
	
	private float pitchReal;
	private float rollReal;
	
	public float pitch;
	public float roll;
	
	private float maxPitch = 35f;
	
	private float maxRoll = 20f;
	
	
	
	public void StartMe()
	{
	}
	
	
	
	public void UpdateMe()
	{
		getNormalizeGyroValue();
		if(Config.Step==Config.stepInGameButNotReady){
			ResetRoll();
		}
		// Roll is wrapped to -180..180, clamped to ±20 and divided by 20, so a 10° tilt gives 0.5.
		// Pitch is clamped to ±35, so 70 gives 1.
		roll = rollReal - defaultRoll;
		if(roll>180f)
		{
			roll=-360f+(roll);
		}
		else if(roll < -180f)
		{
			roll=360f+(roll);
		}
		pitch=pitchReal;
		
		pitch = Mathf.Clamp(pitch,-maxPitch,maxPitch);
		roll = Mathf.Clamp(roll,-maxRoll,maxRoll);
		pitch /= maxPitch;
		roll  /= maxRoll;
	}
	
	private void getNormalizeGyroValue(){
		
		Vector3 acc = Input.acceleration*90;
		
		pitchReal = acc.x;
		rollReal = -acc.y;
		
		if(rollReal>0 && acc.z>0)
		{
			rollReal=180-rollReal;
		}
		else if(rollReal<0 && acc.z>0)
		{
			rollReal=-180-rollReal;
		}
	}

	public void ResetRoll()
	{
		defaultRoll=rollReal;
	}
	
}
