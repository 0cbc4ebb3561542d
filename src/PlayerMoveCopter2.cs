/*
 * The helicopter's controls: each frame it reads the keyboard axes and hands them to the
 * HelicopterController on the same object ("Vertical" forward, "Horizontal" turn, "Altitude"
 * climb, "Strafe" sideways). While the controls are hidden (Config.AllControl off) or the game is
 * not running, it lets go of them all. The second button ("Fire1") acts for the mission that
 * registered itself here: RescueHeli drops or winds up the ladder, WreckMain drops the wreck;
 * else a WeaponSystem of the scene fires a rocket. As the car's first throttle does, the first
 * climb turns Config.Step 5 into 1 (the run has begun).
 */
using UnityEngine;

public class PlayerMoveCopter2 : MonoBehaviour {

	public RescueHeli myRescueHeli;
	public WreckMain myWreckMain;

	HelicopterController myHeli;

	void Awake() {
		myHeli = GetComponent<HelicopterController>();
	}

	void Update() {
		bool controlOn = Config.AllControl == null || Config.AllControl.activeInHierarchy;
		if (!controlOn || (Config.Step != Config.stepInGame && Config.Step != Config.stepInGameButNotReady)) {
			myHeli.SetForceReset();
			return;
		}

		myHeli.SetForceForward(Input.GetAxis("Vertical"));
		myHeli.forceRight = Mathf.Clamp(Input.GetAxis("Horizontal"), -1f, 1f);
		myHeli.forceAltitude = Mathf.Clamp(Input.GetAxis("Altitude"), -1f, 1f);
		myHeli.SetForceStrafe(Input.GetAxis("Strafe"));
		if (Config.Step == Config.stepInGameButNotReady && myHeli.forceAltitude > 0)
			Config.Step = Config.stepInGame;

		if (Input.GetButtonDown("Fire1")) {
			SecondBT();
		}
	}

	void SecondBT() {
		if (myRescueHeli != null) {
			myRescueHeli.SecondBT();
		} else if (myWreckMain != null) {
			myWreckMain.SecondBT();
		} else {
			WeaponSystem weapon = FindObjectOfType<WeaponSystem>();
			if (weapon != null) weapon.Launch();
		}
	}
}
