/*
 * The helicopter's controls: each frame it reads the keyboard axes and hands them to the
 * HelicopterController on the same object ("Vertical" forward, "Horizontal" turn, "Altitude"
 * climb, "Strafe" sideways). While the controls are hidden (Config.AllControl off) or the game is
 * not running, it lets go of them all. The second button ("Fire1") acts for the mission that
 * registered itself here: RescueHeli drops or winds up the ladder, WreckMain drops the wreck;
 * else a WeaponSystem of the scene fires a rocket. As the car's first throttle does, the first
 * climb turns Config.Step stepInGameButNotReady into stepInGame (the run has begun). A drag started on the centre pad, by the
 * mouse or a touch, turns the view as InputClavier and InputTactil turn the car's.
 */
using UnityEngine;

public class PlayerMoveCopter2 : MonoBehaviour {

	public RescueHeli myRescueHeli;
	public WreckMain myWreckMain;

	HelicopterController myHeli;
	GuiPad padCenterPad;
	CameraMove myCam;
	bool dragging;
	Vector2 previous;

	void Awake() {
		myHeli = GetComponent<HelicopterController>();
	}

	void Start() {
		padCenterPad = GameObject.Find("CenterPad").GetComponent<GuiPad>();
		myCam = Camera.main.GetComponent<CameraMove>();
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
		DragView();
	}

	// 0.2 degrees a pixel, as on the car; let go, the view eases back behind the helicopter.
	void DragView() {
		bool touching = Input.touchCount > 0;
		Touch touch = touching ? Input.GetTouch(0) : default(Touch);
		Vector2 at = touching ? touch.position : (Vector2)Input.mousePosition;
		bool down = touching ? touch.phase == TouchPhase.Began : Input.GetMouseButtonDown(0);
		bool up = touching ? touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled : Input.GetMouseButtonUp(0);
		if (down && padCenterPad.touchZone.Contains(at)) {
			dragging = true;
			myCam.setResetView(false);
		} else if (up && dragging) {
			dragging = false;
			myCam.setResetView(true);
		} else if (dragging) {
			myCam.setRotate(myCam.rotateView + new Vector3(previous.y - at.y, at.x - previous.x, 0) * 0.2f);
		}
		previous = at;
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
