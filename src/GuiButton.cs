/*
 * Turns the touches handed to UpdateMe into a status for one on-screen button. It follows the
 * single finger that began inside touchZone and reports which half of the zone it landed in.
 * StartMe must run first to build the zone, and setActive(false) clears the tracking. On Android,
 * every third tap inside the zone calls ShowAD2 on the current activity.
 */
using UnityEngine;

public class GuiButton : MonoBehaviour
{

    private int nombreClic = 0;

    GUITexture myGui ;
	
	public Rect touchZone;
	public int status;

	public bool left = false;
	public bool up = false;
	
	private int lastFingerId = -1;
	private bool isActive = true ;

    /// <summary>
    /// Starts me.
    /// </summary>
	public void StartMe () {
		isActive = true ;
 
		myGui = (GUITexture) GetComponent(typeof(GUITexture));
		touchZone = myGui.pixelInset;

		// Adds the object's viewport position scaled to pixels; for example, x = 0.5 on an
		// 800-wide screen adds 400.
		touchZone.x  = touchZone.x + transform.position.x * Screen.width;
		touchZone.y  = touchZone.y + transform.position.y * Screen.height;

	}

	public void ResetButton() {
		lastFingerId = -1;
		status = GuiStatus.Unactive;
	}

	public void UpdateMe(Touch touch) {

		if ( !isActive ) return;

		// Get position for movement
		if (touch.phase == TouchPhase.Began && touchZone.Contains(touch.position)) {

		    nombreClic++;

		    Debug.Log(nombreClic);
		    // The counter survives ResetButton, so taps add up across deactivations until the
		    // third one.
		    if(nombreClic >= 3)
		    {
			Debug.Log("AD");
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{
			    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				jo.Call("ShowAD2");
			    }
			}
			nombreClic = 0;
		    }

		    status = GuiStatus.Start;
		    lastFingerId = touch.fingerId;

		    if (touch.position.x - touchZone.x < touchZone.width / 2 )
			left = true;
		    else 
			left = false;

		    // Touch y counts from the bottom, so up is true for a tap in the half nearest
		    // touchZone.y.
		    if (touch.position.y - touchZone.y < touchZone.height / 2 )
			up = true;
		    else 
			up = false;    
		}
		// Override position when finger is removed from (or moved outside) the screen
		else {
		    // Touches from other fingers are ignored, and after ResetButton no finger id matches
		    // -1.
		    if (lastFingerId != touch.fingerId)
			return;

		    if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) // Update position because still moving on the screen
			status = GuiStatus.Change;
		    else
			status = GuiStatus.End;
		}
	}

    public void setActive ( bool b )
    {
	isActive = b;
	if (b == false)
	    ResetButton();

    }

}
