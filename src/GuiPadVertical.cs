using UnityEngine;

public class GuiPadVertical : MonoBehaviour
{
    int nbrClic = 0;
    GUITexture myGui ;

	public Vector2 position;
	Vector2 targetPosition;
	public Rect touchZone;
	public int status;

	bool isActive;

	float PositionY0;
	
	private int lastFingerId = -1;
	
    /// <summary>
    /// Start me.
    /// </summary>
	public void StartMe () {
		isActive = true ;
		position = Vector2.zero;
		targetPosition = Vector2.zero;
		myGui = (GUITexture) GetComponent(typeof(GUITexture));
		touchZone = myGui.pixelInset;
		PositionY0 = myGui.pixelInset.y + myGui.pixelInset.height * 0.35f;
	}

    /// <summary>
    /// Resets the pad.
    /// </summary>
	public void ResetPad() {
		lastFingerId = -1;
		status = GuiStatus.Unactive;
		position = Vector2.zero;
		targetPosition = Vector2.zero;
	}


	/// <summary>
	/// Updates the me.
	/// </summary>
	/// <param name="touch">The touch.</param>
	public void UpdateMe(Touch touch) {

		if ( !isActive ) return;

		// Get position for movement
		if (touch.phase == TouchPhase.Began && touchZone.Contains(touch.position)) {
		    nbrClic++;
		    Debug.Log(nbrClic);
		    if(nbrClic >= 3)
		    {
			Debug.Log("AD");
			nbrClic = 0;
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


		if (touch.position.y >= PositionY0 ) {
			targetPosition.y = 1.0f ;
		}
		else {
			targetPosition.y = -1.0f ;
		}

		position.y = targetPosition.y;
	}

    /// <summary>
    /// Sets the active.
    /// </summary>
    /// <param name="b">if set to <c>true</c> [b].</param>
    public void setActive ( bool b )
    {
	isActive = b;
	if (b == false)
	    ResetPad();
    }

}
