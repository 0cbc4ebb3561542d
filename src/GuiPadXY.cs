using UnityEngine;

public class GuiPadXY : MonoBehaviour
{
    GUITexture myGui ;

	Vector2 guiCenter ;

	public Vector2 position;
	Vector2 targetPosition;
	public Rect touchZone;
	public int status;

	bool isActive;

	GUITexture guiMobilePad;
	GUITexture guiMobileTige;

	private float       mobilePadWidth;
	private float       mobilePadWidthDIV2;
	private float       mobilePadYcenter;
	private float       mobilePadXcenter;

	private Rect MobilePadRect;

	float touchZoneHDiv2, touchZoneWDiv2;

	Vector2 cercleMobilePad;

	private float cercleMobilePadRayon;
	
	private int lastFingerId = -1;

	public bool isCircle = true ;
	
    /// <summary>
    /// Starts me.
    /// </summary>
	public void StartMe (float sizePad) {
		isActive = true ;
		position = Vector2.zero;
		targetPosition = Vector2.zero;
		myGui = (GUITexture) GetComponent(typeof(GUITexture));
		touchZone = myGui.pixelInset;
		touchZoneWDiv2 = touchZone.width * 0.5f;
		touchZoneHDiv2 = touchZone.height * 0.5f;
		guiCenter = new Vector2(touchZone.x + touchZoneWDiv2, touchZone.y + touchZoneHDiv2);	

		guiMobilePad = (GUITexture) transform.Find("MobilePad").GetComponent(typeof(GUITexture));

		cercleMobilePad = new Vector2 ();

		mobilePadWidth = sizePad / 4.0f;

		mobilePadWidthDIV2 = mobilePadWidth / 2.0f;

		cercleMobilePadRayon = touchZoneHDiv2;

		mobilePadYcenter = guiCenter.y - mobilePadWidthDIV2;
		mobilePadXcenter = guiCenter.x - mobilePadWidthDIV2;

		MobilePadRect = new Rect (mobilePadXcenter,mobilePadYcenter,mobilePadWidth,mobilePadWidth);

		guiMobilePad.pixelInset = MobilePadRect;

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
    /// Updates me.
    /// </summary>
    /// <param name="touch"></param>
	public void UpdateMe(Touch touch) {

		if ( !isActive ) return;

		// Get position for movement
		if (touch.phase == TouchPhase.Began && touchZone.Contains(touch.position)) {
			status = GuiStatus.Start;
			lastFingerId = touch.fingerId;

			// on actualise la cible avec la nouvelle pos correspondant au touch

			MobilePadUpdate ( touch.position.y, touch.position.x );

		}
		// Override position when finger is removed from (or moved outside) the screen
		else {
			if (lastFingerId != touch.fingerId)
				return;

			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) // Update position because still moving on the screen
			{
				status = GuiStatus.Change;

				// on actualise la cible avec la nouvelle pos correspondant au touch

				MobilePadUpdate ( touch.position.y, touch.position.x );

			}
			else
			{
				status = GuiStatus.End;

				// on position la cible au centre

				MobilePadRect.y = mobilePadYcenter;
				MobilePadRect.x = mobilePadXcenter;
				guiMobilePad.pixelInset = MobilePadRect;
			}
		}

		// Calculate speed based on horizontal distance of touch from the center of the pad

		targetPosition.x = Mathf.Clamp((touch.position.x - guiCenter.x) / touchZoneWDiv2, -1.0f, 1.0f);

		targetPosition.y = Mathf.Clamp((touch.position.y - guiCenter.y) / touchZoneHDiv2, -1.0f, 1.0f);

		position.x = targetPosition.x;
		position.y = targetPosition.y;


	}

    public void setActive ( bool b )
    {
	isActive = b;
	if (b == false)
	    ResetPad();
    }

    /// <summary>
    /// Updates the mobile pad.
    /// </summary>
    /// <param name="posY">The position y.</param>
    /// <param name="posX">The position x.</param>
	private void MobilePadUpdate ( float posY, float posX ) 
	{
	    
	    // with circle
	    //because the butoon can leave the circle zone
	    cercleMobilePad.x = posX - guiCenter.x;
	    cercleMobilePad.y = posY - guiCenter.y;

	    if ( isCircle ) 
	    {
		if (cercleMobilePad.sqrMagnitude > cercleMobilePadRayon*cercleMobilePadRayon)
		{
			// reprojection on circle
			cercleMobilePad = cercleMobilePad.normalized * cercleMobilePadRayon;
			MobilePadRect.x = mobilePadXcenter + cercleMobilePad.x;
			MobilePadRect.y = mobilePadYcenter + cercleMobilePad.y;
		}
		else
		        // mouvements normaux de la cible
		{
			MobilePadRect.y = posY - mobilePadWidthDIV2 ;
			MobilePadRect.x = posX - mobilePadWidthDIV2 ;
	    	}

	    }
	    else
	    {
		// On limite au pad de commande

		posY = Mathf.Clamp (posY, guiCenter.y - touchZoneHDiv2, guiCenter.y + touchZoneHDiv2);

		posX = Mathf.Clamp (posX, guiCenter.x - touchZoneWDiv2, guiCenter.x + touchZoneWDiv2);
		MobilePadRect.y = posY - mobilePadWidthDIV2 ;
		MobilePadRect.x = posX - mobilePadWidthDIV2 ;



	    }

	    guiMobilePad.pixelInset = MobilePadRect;

	}
    


}
