/*
 * Plays a speed-camera flash when the player's car goes faster than 32 within 80 units, at most
 * once every 6 seconds. The lens flare brightens and fades, and a sound plays.
 */
using UnityEngine;

public class RadarFlash : MonoBehaviour {

	public LensFlare white;

	Transform thisTransform;
	Transform myPlayer;

	float lastTimeFlash=6;
	int sensFlash=1;
	CarPhysics myCar;

	public bool enableFlash;
	float timeFlash;
	public float maxBright=15;
	// Use this for initialization
	void Start () {
		myCar=Config.MyPlayer.carPhysics;
		myPlayer=Config.MyPlayer.transform;
		thisTransform=transform;
		// Puts the cooldown far in the past so the first flash isn't blocked.
		lastTimeFlash=-1000;
	}
	
	// Update is called once per frame
	void Update () {
		if(enableFlash){
			// timeFlash rises at 10 per second up to 1.5, then falls back, and the flash ends
			// below 0. Because brightness is clamped, it holds at maxBright while timeFlash is
			// between 1 and 1.5.
			timeFlash+=Time.deltaTime*10*sensFlash;
			if(timeFlash>1.5f){
				sensFlash=-1;
			}else if(timeFlash<0){
				enableFlash=false;
			}
			white.brightness=maxBright*Mathf.Clamp01(timeFlash);
		}
		if(Time.time-lastTimeFlash<6 || Config.refreshObjectQuality)
			return;

		if(myCar.Speed>32){
			float dist=Utils.DistanceFast(myPlayer.position,thisTransform.position);
			if(dist<80){
				activeFlash();
			}
		}
	}

	public void activeFlash(){
		lastTimeFlash=Time.time;
		enableFlash=true;
		sensFlash=1;
		timeFlash=0;
		GetComponent<AudioSource>().Play();
	}
}
