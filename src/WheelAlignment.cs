/*
 * Places a visual wheel on its WheelCollider each frame. On ground within suspension plus radius,
 * it sits at the hit point raised by the radius; otherwise it sits at full suspension drop. It
 * spins by rpm, turns by steerAngle, and spawns SlipPrefab while sideways slip exceeds 1.5.
 */
using UnityEngine;
using System;

[Serializable]
public class WheelAlignment : MonoBehaviour
{
	public WheelCollider CorrespondingCollider;
	public GameObject SlipPrefab;
	float RotationValue = 0.0f;
	
	public virtual void  Update ()
	{
		RaycastHit hit = new RaycastHit();
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint (CorrespondingCollider.center);
		
		if (Physics.Raycast (ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
		{
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
		}
		else
		{
			transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
		}
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler (RotationValue, CorrespondingCollider.steerAngle, 0);
		// 360/60 is the integer 6, which turns rpm into degrees per second; e.g. 100 rpm over 0.02
		// s adds 12 degrees.
		RotationValue += CorrespondingCollider.rpm * (360/60) * Time.deltaTime;
		WheelHit CorrespondingGroundHit = new WheelHit(); 
		CorrespondingCollider.GetGroundHit(out CorrespondingGroundHit);
		if (Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) > 1.5f)
		{
			if (SlipPrefab)
				Instantiate(SlipPrefab, CorrespondingGroundHit.point, Quaternion.identity);
		}

	}

	public virtual void  Main ()
	{
	}
}
