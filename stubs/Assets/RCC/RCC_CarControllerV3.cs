// Stand-in for the RCC car-physics package's vehicle controller: holds the inputs and tuning the game sets and drives the car's Rigidbody from those inputs at each FixedUpdate (a plain arcade model: no wheels, no suspension, no gravity).
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {

	// Inputs, set by the driving script: gas and steer -1..1, brake and handbrake 0..1.
	public float gasInput;
	public float brakeInput;
	public float steerInput;
	public float handbrakeInput;

	// Top speed, km/h.
	public float maxspeed = 220f;
	// Speed limit put on the car (km/h), e.g. by a mission; 0 means none.
	public float maximumBrideSpeed;

	// Held only: this model has no body roll and no exhaust.
	public float antiRollFrontHorizontal = 1000f;
	public float antiRollRearHorizontal = 1000f;
	public bool useExhaustFlame = true;

	// Turns the nose into a slide, which helps hold a drift.
	public bool applyCounterSteering;

	// As the vehicle's inspector holds them: the wheel models (RCC_Customization loads tyres into them)
	// and the smoke each wheel gives off while it slides.
	public Transform[] wheelModels = new Transform[0];
	public ParticleSystem[] wheelSmokes = new ParticleSystem[0];

	const float engineAcceleration = 8f;	// m/s^2 at full gas
	const float brakeDeceleration = 14f;	// m/s^2 at full brake
	const float handbrakeDeceleration = 6f;
	const float rollingDeceleration = 0.5f;
	const float reverseSpeed = 30f;			// km/h
	const float gripRate = 6f;				// sideways speed lost per second, as a rate
	const float handbrakeGripRate = 0.8f;
	const float maxYawRate = 70f;			// deg/s at full steer
	const float yawFullSpeed = 10f;			// m/s from which the full yaw rate applies
	const float counterSteerRate = 1f;		// deg/s of yaw per degree of slide
	const float smokeSlip = 2.5f;			// m/s of sideways speed that makes smoke

	Rigidbody rigid;
	bool smoking;

	void Awake () {
		rigid = GetComponent<Rigidbody> ();
	}

	void Start () {
		smoking = true;
		SetSmoke (false);
	}

	void FixedUpdate () {
		if (rigid == null || rigid.isKinematic)
			return;

		float dt = Time.fixedDeltaTime;
		float gas = Mathf.Clamp01 (gasInput);
		float brake = Mathf.Clamp01 (brakeInput);
		float handbrake = Mathf.Clamp01 (handbrakeInput);
		float steer = Mathf.Clamp (steerInput, -1f, 1f);

		Vector3 forward = transform.forward;
		forward.y = 0f;
		if (forward.sqrMagnitude < 0.0001f)
			return;
		forward.Normalize ();
		Vector3 right = new Vector3 (forward.z, 0f, -forward.x);

		Vector3 velocity = rigid.velocity;
		float forwardSpeed = Vector3.Dot (velocity, forward);
		float sideSpeed = Vector3.Dot (velocity, right);

		float topSpeed = maxspeed / 3.6f;
		if (maximumBrideSpeed > 0f)
			topSpeed = Mathf.Min (topSpeed, maximumBrideSpeed / 3.6f);

		// Along the car: gas, brake (reverse once stopped), handbrake, rolling loss, speed limit.
		if (gas > 0f && forwardSpeed < topSpeed)
			forwardSpeed = Mathf.Min (topSpeed, forwardSpeed + engineAcceleration * gas * dt);
		if (brake > 0f) {
			if (forwardSpeed > 0.5f)
				forwardSpeed = Mathf.Max (0f, forwardSpeed - brakeDeceleration * brake * dt);
			else
				forwardSpeed = Mathf.Max (-Mathf.Min (topSpeed, reverseSpeed / 3.6f), forwardSpeed - engineAcceleration * brake * dt);
		}
		if (handbrake > 0f)
			forwardSpeed = Mathf.MoveTowards (forwardSpeed, 0f, handbrakeDeceleration * handbrake * dt);
		if (gas <= 0f && brake <= 0f)
			forwardSpeed = Mathf.MoveTowards (forwardSpeed, 0f, rollingDeceleration * dt);
		if (forwardSpeed > topSpeed)
			forwardSpeed = Mathf.Max (topSpeed, forwardSpeed - brakeDeceleration * dt);

		// Across the car: the tyres' grip takes the sideways speed away; the handbrake lets the rear slide.
		sideSpeed *= Mathf.Exp (-Mathf.Lerp (gripRate, handbrakeGripRate, handbrake) * dt);

		// Yaw grows with speed, is reversed when going backwards and is stronger on the handbrake.
		float yawRate = steer * maxYawRate * Mathf.Clamp01 (Mathf.Abs (forwardSpeed) / yawFullSpeed) * Mathf.Sign (forwardSpeed) * (1f + 0.5f * handbrake);
		if (applyCounterSteering && forwardSpeed > 0.5f)
			yawRate += Mathf.Atan2 (sideSpeed, forwardSpeed) * Mathf.Rad2Deg * counterSteerRate;

		rigid.velocity = forward * forwardSpeed + right * sideSpeed + Vector3.up * velocity.y;
		Vector3 angular = rigid.angularVelocity;
		rigid.angularVelocity = new Vector3 (angular.x, yawRate * Mathf.Deg2Rad, angular.z);

		SetSmoke (Mathf.Abs (sideSpeed) > smokeSlip || (handbrake > 0.1f && Mathf.Abs (forwardSpeed) > 3f));
	}

	void SetSmoke (bool on) {
		if (on == smoking)
			return;
		smoking = on;
		foreach (ParticleSystem smoke in wheelSmokes) {
			if (smoke == null)
				continue;
			ParticleSystem.EmissionModule emission = smoke.emission;
			emission.enabled = on;
		}
	}
}
