using UnityEngine;

public class GuiPad : MonoBehaviour
{
  
	GUITexture myGui ;

	Vector2 guiCenter ;

	public Vector2 position;
	public Rect touchZone;
	public int status;

	public bool Normalize;

	private bool isActive;

	float touchZoneHDiv2, touchZoneWDiv2;
	
	private int lastFingerId = -1;
	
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
	}

    /// <summary>
    /// Resets the pad.
    /// </summary>
	public void ResetPad() {

		lastFingerId = -1;
		status = GuiStatus.Unactive;
		position = Vector2.zero;
	}

	/// <summary>
	/// Updates me.
	/// </summary>
	/// <param name="touch">The touch.</param>
	public void UpdateMe(Touch touch) {

		if ( !isActive ) return;

		// Get position for movement
		if (touch.phase == TouchPhase.Began && touchZone.Contains(touch.position)) {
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
		
		if ( Normalize ) {
			position.x = Mathf.Clamp((touch.position.x - guiCenter.x) / touchZoneWDiv2, -1.0f, 1.0f);
			position.y = Mathf.Clamp((touch.position.y - guiCenter.y) / touchZoneHDiv2, -1.0f, 1.0f);
		}		
		else {
			position.x = touch.position.x;
			position.y = touch.position.y;
		}
	}

    public void setActive ( bool b )
    {
	isActive = b;
	if (b == false)
	    ResetPad();
    }

}
