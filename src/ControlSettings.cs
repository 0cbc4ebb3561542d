/*
 * Holds inspector-edited response curves for input, grouped under helicopter and car headers. It
 * has no logic of its own, and other scripts read the curves.
 */
using UnityEngine;

public class ControlSettings : MonoBehaviour
{


	[Header("HELI")]
	public AnimationCurve FORWARD_CURVE;
	public AnimationCurve TURN_CURVE;
	public AnimationCurve STRAFE_CURVE;
	public AnimationCurve THRUST_CURVE;
	public AnimationCurve GYRO_CURVE;

	[Header("CAR")]
	public AnimationCurve TURN_CURVE_STICK;
	public AnimationCurve TURN_CURVE_WHEEL;
	public AnimationCurve TURN_CURVE_TILT;



}
