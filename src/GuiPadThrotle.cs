using UnityEngine;

public class GuiPadThrotle : MonoBehaviour
{

	GUITexture myGui ;

	public Vector2 position;
	Vector2 targetPosition;
	public int status;

	private bool isActive;

	private GUITexture guiMobilePad;

	public Texture2D PadGround;
	public Texture2D PadFly;

	private float       mobilePadHeight;
	private float       mobilePadHeightDIV2;
	private float       mobilePadYcenter;

	// rect position of the moving cible

	private Rect MobilePadRect;

	// La boite fixe

	private float PositionY0;
	private float SizeYTop;
	private float SizeYBot;

	private Rect VirtualTouchRect;

	
	private int lastFingerId = -1;
	

	public void StartMe () {

	    myGui = (GUITexture) GetComponent(typeof(GUITexture));

	    VirtualTouchRect = new Rect ( myGui.pixelInset.x, myGui.pixelInset.y - myGui.pixelInset.height * 0.2f, myGui.pixelInset.width, myGui.pixelInset.height + myGui.pixelInset.height * 0.2f); 

	    SizeYTop = myGui.pixelInset.height * 0.8f;
	    SizeYBot = myGui.pixelInset.height - SizeYTop;
	    PositionY0 = myGui.pixelInset.y + SizeYBot;

	    isActive = true ;
	    position = Vector2.zero;
	    targetPosition = Vector2.zero;

	    // handle for the cible

	    guiMobilePad = (GUITexture) transform.Find("MobilePad").GetComponent(typeof(GUITexture));
	    mobilePadHeight = myGui.pixelInset.height * 0.086f;
	    mobilePadHeightDIV2 = mobilePadHeight / 2f;
	    mobilePadYcenter = PositionY0 - mobilePadHeightDIV2;

	    MobilePadRect = new Rect ( myGui.pixelInset.x, mobilePadYcenter, myGui.pixelInset.width, mobilePadHeight);

	    guiMobilePad.pixelInset = MobilePadRect;

	}

	public void ResetPad() {
		lastFingerId = -1;
		status = GuiStatus.Unactive;
	}

	public void UpdateMe(Touch touch) {

		// rien a faire si non active

		if ( !isActive ) return;

		// Get position for movement
		if (touch.phase == TouchPhase.Began && VirtualTouchRect.Contains(touch.position)) {
			status = GuiStatus.Start;
			lastFingerId = touch.fingerId;

		}
		// Override position when finger is removed from (or moved outside) the screen
		else {
		    if (lastFingerId != touch.fingerId)
			return;

		    if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {// Update position because still moving on the screen

			status = GuiStatus.Change;
		    }
		    else {
			status = GuiStatus.End;
		    }
		}

		// mise a jour du curseur de cible pour la vitesse  

		if (touch.position.y >= PositionY0 ) {
		    targetPosition.y =  Mathf.Clamp01( (touch.position.y - PositionY0 ) / SizeYTop );
		}	

		// smooth the speed
		position.y = Utils.SmoothFollow(position.y, targetPosition.y, Time.deltaTime * 3);	

		// on actualise la cible avec la nouvelle pos correspondant au touch

		if (status != GuiStatus.End)
			MobilePadUpdate ( position.y );
	}



    /// <summary>
    /// Sets the active state; resets the pad when deactivated.
    /// </summary>
    /// <param name="b">if set to <c>true</c> this instance is active.</param>
    public void setActive ( bool b )
    {
	isActive = b;
	if (b == false)
	    ResetPad();
    }

    /// <summary>
    /// Mise à jour des écran Mobiles
    /// </summary>
    /// <param name="posY">The position y.</param>
    private void MobilePadUpdate ( float posY ) 
    {
	if (posY >= 0)
		MobilePadRect.y = PositionY0 + posY * SizeYTop - mobilePadHeightDIV2;
	else
		MobilePadRect.y = PositionY0 - SizeYBot / 2 - mobilePadHeightDIV2;
 
	guiMobilePad.pixelInset = MobilePadRect;
    }


    /// <summary>
    /// Commute les zones qui permettent de selectionner une vitesse
    /// </summary>
    /// <param name="ground">if set to <c>true</c> the ground texture is used.</param>
    public void ThrottleCmdSwitch ( bool ground ) 
    {
	if ( ground) {
		myGui.texture = PadGround;
	} else {
		myGui.texture = PadFly;
	}
    }

    public void ThrottleCmdSet ( float y ) 
    {
        position.y = y; 
        MobilePadUpdate ( y );
    }

}
