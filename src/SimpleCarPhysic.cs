/*
 * The AI cars' simple physics, driven by AICarController through gasInput (-1 to 1, already
 * signed by direction: 1 forward, -1 reversing), brakeInput (0 to 1; more counts as full brake)
 * and steerInput (-1 left to 1 right). Each fixed step it pushes the car's Rigidbody along its
 * heading by Acceleration m/s² at full gas, slows it by BrakeDeceleration m/s² at full brake,
 * turns it like a car of WheelBase length whose front wheels steer up to MaxSteerAngle degrees
 * (no sharper than the tyres' MaxSideAcceleration in m/s² allows at that speed), and takes away
 * the sideways slide at Grip per second. speed (km/h) is written by
 * AICarController; the engine sound's pitch follows it.
 */
using UnityEngine;

public class SimpleCarPhysic : MonoBehaviour {

	public WheelCollider[] FrontWheels = new WheelCollider[0];
	public AudioSource audioSource;

	public float Acceleration = 8f;
	public float BrakeDeceleration = 15f;
	public float MaxSteerAngle = 35f;
	public float WheelBase = 2.6f;
	public float Grip = 5f;
	public float MaxSideAcceleration = 9f;
	public float MaxPitchSpeed = 150f;	// km/h at which the engine pitch is highest

	[HideInInspector] public float gasInput;
	[HideInInspector] public float brakeInput;
	[HideInInspector] public float steerInput;
	[HideInInspector] public float direction = 1f;
	[HideInInspector] public float speed;

	Rigidbody rigid;

	void Awake()
	{
		rigid = GetComponent<Rigidbody>();
	}

	void FixedUpdate()
	{
		float dt = Time.fixedDeltaTime;
		Vector3 localVel = transform.InverseTransformDirection(rigid.velocity);

		// engine and brake along the heading
		float forward = localVel.z + Mathf.Clamp(gasInput, -1f, 1f) * Acceleration * dt;
		float brake = Mathf.Clamp01(brakeInput) * BrakeDeceleration * dt;
		if (forward > 0f)
			forward = Mathf.Max(0f, forward - brake);
		else
			forward = Mathf.Min(0f, forward + brake);

		// turning: yaw rate of a car whose front wheels steer by the steer angle
		float steerAngle = Mathf.Clamp(steerInput, -1f, 1f) * MaxSteerAngle;
		float yawRate = forward * Mathf.Tan(steerAngle * Mathf.Deg2Rad) / WheelBase;
		if (Mathf.Abs(forward) > 1f)
		{
			float maxYawRate = MaxSideAcceleration / Mathf.Abs(forward);
			yawRate = Mathf.Clamp(yawRate, -maxYawRate, maxYawRate);
		}
		transform.Rotate(0f, yawRate * Mathf.Rad2Deg * dt, 0f);

		localVel.z = forward;
		localVel.x = Mathf.Lerp(localVel.x, 0f, Mathf.Clamp01(Grip * dt));
		rigid.velocity = transform.TransformDirection(localVel);

		foreach (WheelCollider wheel in FrontWheels)
		{
			wheel.steerAngle = steerAngle;
		}
	}

	void Update()
	{
		audioSource.pitch = Mathf.Lerp(0.8f, 2f, Mathf.Abs(speed) / MaxPitchSpeed);
	}
}
