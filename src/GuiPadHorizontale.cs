using UnityEngine;

public class GuiPadHorizontale : MonoBehaviour
{
    private int nombreClic = 0;


    GUITexture myGui ;

	Vector2 guiCenter ;

	public Vector2 position;
	Vector2 targetPosition;
	public Rect touchZone;
	public int status;

	bool isActive;

	float touchZoneHDiv2, touchZoneWDiv2;
	
	private int lastFingerId = -1;
	
    /// <summary>
    /// Starts me.
    /// </summary>
    public void StartMe () {
		isActive = true ;
		position = Vector2.zero;
		targetPosition = Vector2.zero;
		myGui = (GUITexture) GetComponent(typeof(GUITexture));
		touchZone = myGui.pixelInset;
		touchZoneWDiv2 = touchZone.width * 0.5f;
		touchZoneHDiv2 = touchZone.height * 0.5f;
		guiCenter = new Vector2(touchZone.x + touchZoneWDiv2, touchZone.y + touchZoneHDiv2);
	
	}

    /// <summary>
    /// Resets the pad.
    /// </summary>
	public void ResetPad() {
		lastFingerId = -1;
		status = GuiStatus.Unactive;
		targetPosition = Vector2.zero;
	}

    /// <summary>
    /// Updates me.
    /// </summary>
    /// <param name="touch"></param>
	public void UpdateMe(Touch touch) {

		if ( !isActive ) return;

 

		// Get position for movement
		if (touch.phase == TouchPhase.Began && touchZone.Contains(touch.position)) {
		    nombreClic++;
		    Debug.Log(nombreClic);
		   if(nombreClic >= 3)
		   {
		    nombreClic = 0;
		   }
		    
		    

		    status = GuiStatus.Start;
		    lastFingerId = touch.fingerId;
		}
		// Override position when finger is removed from (or moved outside) the screen
		else {
		    if (lastFingerId != touch.fingerId)
			return;

		    if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) // Update position because still moving on the screen
			status = GuiStatus.Change;
		    else
			status = GuiStatus.End;
		}

		// X Movement
		targetPosition.x = Mathf.Sign(touch.position.x - guiCenter.x);

		// allow stored movement to be reset whenever the user changes the input direction
		if (targetPosition.x != Mathf.Sign(position.x))
			position.x = 0;

		if (position.x > targetPosition.x) { 
		    position.x -= Time.deltaTime * 2.2f;
			if (position.x < targetPosition.x) 
				position.x = targetPosition.x;
                }
		else if (position.x < targetPosition.x) { 
		    position.x += Time.deltaTime * 2.2f;
			if (position.x > targetPosition.x) 
				position.x = targetPosition.x;
		}
	} // updateme

	// Straight back to zero, when no hands
	void Update () {

		if (status == GuiStatus.Unactive && ! Mathf.Approximately(0, position.x)) {
		// slowly reset all values back to origin.
			float diff = 8 * Time.deltaTime;
			
			// stop when close enough to zero (anything will be smoother than what we calculate using the decaying method)
			if (Mathf.Abs(diff) > Mathf.Abs(position.x)) {
				position.x = 0;
				return;
			}

			// move in direction of origin
			if (position.x > 0)
				position.x -= diff;
			else
				position.x+= diff;						
		}
	}

    public void setActive ( bool b )
    {
	isActive = b;
	if (b == false)
	    ResetPad();
    }

}
