/*
 * On the player's car. While the car runs through slippery water, UpdateSlipWater turns on a
 * sideways push (side 0 to the left, side 1 to the right) that grows with the car's speed, so the
 * car slides toward that side until it leaves the water.
 */
using UnityEngine;

public class Ombre : MonoBehaviour {

	public float slipForce = 6f;	// sideways acceleration at full speed

	bool slipLeft;
	bool slipRight;

	Rigidbody thisRigidbody;
	Transform thisTransform;
	CarPhysics carPhysics;

	void Awake()
	{
		thisRigidbody = GetComponent<Rigidbody>();
		thisTransform = transform;
		carPhysics = GetComponent<CarPhysics>();
	}

	public void UpdateSlipWater(int side, bool on)
	{
		if (side == 0)
			slipLeft = on;
		else
			slipRight = on;
	}

	void FixedUpdate()
	{
		if (!slipLeft && !slipRight)
			return;

		float push = slipForce * carPhysics.Speed01;
		if (slipLeft)
			thisRigidbody.AddForce(-thisTransform.right * push, ForceMode.Acceleration);
		if (slipRight)
			thisRigidbody.AddForce(thisTransform.right * push, ForceMode.Acceleration);
	}
}
