/*
 * The player's controls, on the player's car next to CarPhysics, InputClavier, InputTactil and
 * InputGyro. While the game runs (Config.Step stepInGame, or stepInGameButNotReady before the first throttle) each Update lets
 * the keyboard and then the touch controls call Forward, Turn, Breaks, ResetView, RotateView and
 * ShowMap; of a frame's Forward and Turn calls the strongest wins, so either kind of control can
 * drive. The result goes to CarPhysics: motor, steering, a short handbrake pulse per Breaks, drag
 * while coasting, and the drift status, which is on while the car slides more than
 * DRIFT_ANGLE degrees off its heading above DRIFT_SPEED. The first throttle turns stepInGameButNotReady into stepInGame.
 * Reset(true) stops the inputs and puts the handbrake on, held until the game runs again;
 * Reset(false) stops them all.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour {

	public float DRIFT_ANGLE = 10f;
	public float DRIFT_SPEED = 8f;
	public float BREAK_TIME = 0.5f;		// seconds the handbrake pulse takes to fade

	CarPhysics carPhysics;
	CameraMove myCam;
	MapGui myMap;
	InputClavier inputClavier;
	InputTactil inputTactil;
	Rigidbody thisRigidbody;
	Transform thisTransform;

	float motor;
	float steer;
	float breakForce;

	void Awake()
	{
		thisTransform = transform;
		thisRigidbody = GetComponent<Rigidbody>();
		carPhysics = GetComponent<CarPhysics>();
		inputClavier = GetComponent<InputClavier>();
		inputTactil = GetComponent<InputTactil>();
	}

	void Start()
	{
		myCam = Camera.main.GetComponent<CameraMove>();
		myMap = GameObject.Find("MapButton").GetComponent<MapGui>();
		inputClavier.StartMe();
		inputTactil.StartMe();
	}

	void Update()
	{
		bool inGame = Config.Step == Config.stepInGame || Config.Step == Config.stepInGameButNotReady;

		if (inGame)
		{
			motor = 0f;
			steer = 0f;
			inputClavier.UpdateMe(this);
			inputTactil.UpdateMe(this);

			if (Config.Step == Config.stepInGameButNotReady && motor != 0f)
				Config.Step = Config.stepInGame;

			breakForce = Mathf.MoveTowards(breakForce, 0f, Time.deltaTime / BREAK_TIME);

			carPhysics.AddInertie(motor == 0f);
		}

		carPhysics.InputMotor(motor);
		carPhysics.InputSteer(steer);
		carPhysics.InputBreak(breakForce);
		carPhysics.UpdateDriftStatus(inGame && IsSliding());
	}

	bool IsSliding()
	{
		Vector3 vel = thisRigidbody.velocity;
		float forward = Vector3.Dot(vel, thisTransform.forward);
		float side = Vector3.Dot(vel, thisTransform.right);
		if (forward <= 0f || forward * forward + side * side < DRIFT_SPEED * DRIFT_SPEED)
			return false;
		return Mathf.Abs(Mathf.Atan2(side, forward) * Mathf.Rad2Deg) > DRIFT_ANGLE;
	}

	// motor : -1 (reverse) to 1
	public void Forward(float force)
	{
		if (Mathf.Abs(force) > Mathf.Abs(motor))
			motor = force;
	}

	// steering : -1 (left) to 1 (right)
	public void Turn(float force)
	{
		if (Mathf.Abs(force) > Mathf.Abs(steer))
			steer = force;
	}

	// one handbrake pulse
	public void Breaks()
	{
		breakForce = 1f;
	}

	public void Reset(bool withBreak)
	{
		motor = 0f;
		steer = 0f;
		breakForce = withBreak ? 1f : 0f;
		carPhysics.InputMotor(motor);
		carPhysics.InputSteer(steer);
		carPhysics.InputBreak(breakForce);
		carPhysics.UpdateDriftStatus(false);
	}

	public void ResetView(bool reset)
	{
		myCam.setResetView(reset);
	}

	public void RotateView(float x, float y)
	{
		myCam.setRotate(myCam.rotateView + new Vector3(x, y, 0));
	}

	// the map shows while its component is enabled, and opens only while it is active
	public void ShowMap(bool show)
	{
		myMap.enabled = show && myMap.isActive;
	}
}
