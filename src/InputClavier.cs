/*
 * Maps keyboard axes and mouse clicks onto a PlayerMove each frame. The axes drive and steer; a
 * click on the map button opens the map and the next click closes it; a drag that starts inside
 * the centre pad rotates the camera. StartMe must run first, since it looks up the pad and map
 * button that UpdateMe reads.
 */
using UnityEngine;

public class InputClavier : MonoBehaviour {
	private float previousX = 0;
	private float previousY = 0;
	
	private float TOUCH_SCALE_FACTOR = 0.2f;
	
	private float demiTourOldY;
	private float demiTourOldX;
	private bool leftClick = false;
	
	private GuiPad padCenterPad;
	private GuiButton buttonCamera;
	
	
	
	private GuiButtonRect buttonMap;
	private bool goingMap = false;
	
	public void StartMe()
	{
		padCenterPad =(GuiPad)GameObject.Find("CenterPad").GetComponent(typeof(GuiPad));
		buttonMap=(GuiButtonRect)GameObject.Find("MapButton").GetComponent(typeof(GuiButtonRect));
		
	}
	
	public void UpdateMe(PlayerMove playerMove)
	{
		float h = Input.GetAxis ("Horizontal");
		float v = Input.GetAxis ("Vertical");
		playerMove.Forward(v);
		
		playerMove.Turn(h);
		// While the map is shown, any click only closes it, so that click neither starts a camera
		// drag nor re-triggers the map button.
		if(Input.GetMouseButtonDown(0) && goingMap)
		{
			playerMove.ShowMap(false);
			goingMap=false;
		}
		else if (Input.GetMouseButtonDown(0) && buttonMap.touchZone.Contains(Input.mousePosition))
		{
			playerMove.ShowMap(true);
			goingMap=true;
		}
		else {
			
			if(Input.GetMouseButtonDown(0) && padCenterPad.touchZone.Contains(Input.mousePosition))
			{
				demiTourOldX=Input.mousePosition.x;
				demiTourOldY=Input.mousePosition.y;
				previousX = demiTourOldX;
				previousY = demiTourOldY;
				leftClick=true;
				playerMove.ResetView(false);
				
			}
			else if(Input.GetMouseButtonUp(0))
			{
				leftClick=false;
				playerMove.ResetView(true);
			}
			
			if(leftClick)
			{
				float dx = Input.mousePosition.x - previousX;
				float dy = Input.mousePosition.y - previousY;
				
				// Mouse movement turns into rotation at 0.2 per pixel: moving 10 px right and 5 px
				// up gives RotateView(-1, 2).
				if(previousY != 0)
				{
					playerMove.RotateView(-dy * TOUCH_SCALE_FACTOR , dx * TOUCH_SCALE_FACTOR);
				}
				
				previousX = Input.mousePosition.x;
				previousY = Input.mousePosition.y;
			}
		}
		
		if(Input.GetButtonDown("Brake"))
		{
			playerMove.Breaks();
		}
		
	}
}
