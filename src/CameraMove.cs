/*
 * The camera that follows the player ("Player") from behind and above. Its height (currentHeight)
 * and heading ease toward the car, so a spawn that sets currentHeight high lets the camera come
 * down onto the car. rotateView is the extra rotation the player drags in (x pitch, y yaw); with
 * setResetView(true) it eases back to zero. DecrocheAndGo leaves the car for a fixed view that
 * drifts slowly along a direction while looking at a point; StopDecroche comes back.
 * Each frame it also times the objects' distance refresh: Config.refreshObjectQuality is true
 * for one frame every second, or on the next frame after Config.refreshObjectQualityTime was
 * set high.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

	public float AngleDefault = 8f;		// height angle of the view behind the car, in degrees
	public float currentHeight;			// the camera's height, easing toward the view's height
	public Vector3 rotateView;			// rotation added by the player: x pitch, y yaw

	public float Distance = 6f;
	public float TargetHeight = 1.2f;	// the point looked at, above the car's origin
	public float HeightDamping = 3f;
	public float RotationDamping = 3f;
	public float SpeedDecroche = 2f;
	public float SpeedReturnView = 3f;

	Vector2 minAngle = new Vector2(-5, 40);
	float refreshDelay = 1f;

	Transform thisTransform;
	Transform target;
	float currentYaw;
	bool isResetView = true;

	bool isDecroche;
	Vector3 decrochePos;
	Vector3 decrocheLook;
	Vector3 decrocheMove;

	void Awake()
	{
		thisTransform = transform;
		target = GameObject.Find("Player").transform;
		currentYaw = target.eulerAngles.y;
		currentHeight = ViewPosition().y;
	}

	Vector3 LookPoint()
	{
		return target.position + Vector3.up * TargetHeight;
	}

	Vector3 ViewPosition()
	{
		Vector3 backwardUp = new Vector3(0, Mathf.Sin(AngleDefault * Mathf.Deg2Rad), -1);
		backwardUp.Normalize();
		Quaternion rot = Quaternion.Euler(rotateView.x, currentYaw + rotateView.y, 0);
		return LookPoint() + rot * backwardUp * Distance;
	}

	void LateUpdate()
	{
		RefreshObjectQuality();

		if (isDecroche)
		{
			decrochePos += decrocheMove * Time.deltaTime;
			thisTransform.position = Vector3.Lerp(thisTransform.position, decrochePos, Mathf.Clamp01(Time.deltaTime * SpeedDecroche));
			thisTransform.LookAt(decrocheLook);
			return;
		}

		if (isResetView && rotateView != Vector3.zero)
		{
			rotateView.y = Utils.Angle180(rotateView.y);
			rotateView = Vector3.Lerp(rotateView, Vector3.zero, Mathf.Clamp01(Time.deltaTime * SpeedReturnView));
			if (rotateView.magnitude < 0.5f)
				rotateView = Vector3.zero;
		}

		currentYaw = Mathf.LerpAngle(currentYaw, target.eulerAngles.y, Mathf.Clamp01(Time.deltaTime * RotationDamping));

		Vector3 pos = ViewPosition();
		currentHeight = Mathf.Lerp(currentHeight, pos.y, Mathf.Clamp01(Time.deltaTime * HeightDamping));
		pos.y = currentHeight;

		thisTransform.position = pos;
		thisTransform.LookAt(LookPoint());
	}

	void RefreshObjectQuality()
	{
		Config.refreshObjectQuality = false;
		Config.refreshObjectQualityTime += Time.deltaTime;
		if (Config.refreshObjectQualityTime >= refreshDelay)
		{
			Config.refreshObjectQualityTime = 0f;
			Config.refreshObjectQuality = true;
		}
	}

	// leaves the car : goes to pos looking at lookAt, then drifts along move (per second)
	public void DecrocheAndGo(Vector3 pos, Vector3 lookAt, Vector3 move)
	{
		isDecroche = true;
		decrochePos = pos;
		decrocheLook = lookAt;
		decrocheMove = move;
	}

	// back behind the car : at once when direct, else easing back
	public void StopDecroche(bool direct)
	{
		isDecroche = false;
		if (direct)
		{
			currentYaw = target.eulerAngles.y;
			rotateView = Vector3.zero;
			Vector3 pos = ViewPosition();
			currentHeight = pos.y;
			thisTransform.position = pos;
			thisTransform.LookAt(LookPoint());
		}
	}

	public void setRotate(Vector3 rotate)
	{
		rotateView = rotate;
		rotateView.x = Mathf.Clamp(rotateView.x, minAngle.x, minAngle.y);
	}

	// true : the view eases back behind the car ; false : the view keeps the player's rotation
	public void setResetView(bool reset)
	{
		isResetView = reset;
	}
}
