using UnityEngine;

public class GuiSteerWheel : MonoBehaviour 
{
	Texture wheelTexture ;
	float wheelAngle;
	Rect wheelPosition;
	float lastTouchAngle;

	GUITexture myGui ;
	Vector2 guiCenter ;

	Vector2 wheelCenter ;
	
	public float position;
	public Rect touchZone;
	public int status;
	public float maximumAngle =200; // Max steering wheel angle on one side
	public float wheelFreeSpeed = 800; // Inertia speed (= speed of reset when you lift your finger)
	public bool Normalize;

	private bool isActive;

	float touchZoneHDiv2, touchZoneWDiv2;
	
	private int lastFingerId = -1;

	Color colorAlpha;
	
	void Awake () {
	    colorAlpha = new Color (1f,1f,1f,0.8627451f);
	}

    /// <summary>
    /// Starts me.
    /// </summary>
	public void StartMe () {
		isActive = true ;
 
		myGui = (GUITexture) GetComponent(typeof(GUITexture));
		touchZone = myGui.pixelInset;
		touchZoneWDiv2 = touchZone.width * 0.5f;
		touchZoneHDiv2 = touchZone.height * 0.5f;
		guiCenter = new Vector2(touchZone.x + touchZoneWDiv2, touchZone.y + touchZoneHDiv2);

		wheelCenter = new Vector2 (touchZone.x + touchZoneWDiv2, Screen.height -touchZone.y - touchZoneHDiv2 );

		wheelPosition = touchZone;
		wheelPosition.y =  Screen.height - touchZone.y -  touchZone.height;

		wheelAngle =0;

		wheelTexture = myGui.texture;
		
		myGui.enabled = false;
	}

    /// <summary>
    /// Resets the pad.
    /// </summary>
	public void ResetPad() {
		lastFingerId = -1;
		status = GuiStatus.Unactive;
		position = 0;
	}

    /// <summary>
    /// Sets the active.
    /// </summary>
    public void setActive ( bool b )
    {
	isActive = b;
	if (b == false)
	    ResetPad();
    }

    /// <summary>
    /// Updates me.
    /// </summary>
    /// <param name="touch"></param>
	public void UpdateMe(Touch touch) {

		if ( !isActive ) return;

		// Get position for movement
		if (touch.phase == TouchPhase.Began && touchZone.Contains(touch.position)) {
			status = GuiStatus.Start;
			lastFingerId = touch.fingerId;
			lastTouchAngle = Vector2.Angle(Vector2.up, touch.position - guiCenter);
			
		}
		// Override position when finger is removed from (or moved outside) the screen
		else {
			if (lastFingerId != touch.fingerId)
				return;

			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {// Update position because still moving on the screen
				status = GuiStatus.Change;

				// start to turn the wheel

				TurnWheel(touch.position) ;
			}
			else {
				status = GuiStatus.End;
			}
		}

		position =  wheelAngle / maximumAngle ;
	}

	void Update () {
		if (status == GuiStatus.Unactive && ! Mathf.Approximately(0, wheelAngle)) {
			float moveThisFrame = wheelFreeSpeed * Time.deltaTime;

			// Don't overshoot when at low anglar speeds
			if (Mathf.Abs(moveThisFrame) > Mathf.Abs(wheelAngle))
			{
				wheelAngle = 0;
				return;
			}

			if(wheelAngle>0)
				wheelAngle -= moveThisFrame;
			else wheelAngle += moveThisFrame;
				 
		}	
	}

	private void TurnWheel(Vector2 touchPosition) {
		float touchAngle = Vector2.Angle(Vector2.up, touchPosition - guiCenter);

		if(Vector2.Distance(touchPosition,guiCenter) >touchZone.width*0.1f ){

						if(touchPosition.x > guiCenter.x) {
								wheelAngle += (touchAngle - lastTouchAngle);
						}
						else {
								wheelAngle -= (touchAngle - lastTouchAngle);
				}
		}
		if(wheelAngle > maximumAngle) {
						wheelAngle = maximumAngle;
		}
		else if(wheelAngle < -maximumAngle) {
						wheelAngle = -maximumAngle;
		}
		
		lastTouchAngle = touchAngle;
	}


    /// <summary>
    /// Handle Guis.
    /// </summary>

	void OnGUI() {
		Matrix4x4 matrixSave = GUI.matrix;


		GUIUtility.RotateAroundPivot(wheelAngle, wheelCenter);
		
		GUI.color = colorAlpha;
		
		GUI.DrawTexture(wheelPosition , wheelTexture);
		
		GUI.matrix = matrixSave;
	}


}
