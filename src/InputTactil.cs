/*
 * Reads touch controls each frame and turns them into PlayerMove calls. The left pad drives;
 * steering comes from the right pad in PadMode 1, the steering wheel in PadMode 2, and otherwise
 * the gyro pitch; the centre pad drags the camera. Every touch is first fed to each control, then
 * each control's GuiStatus is read and End states are reset so the next frame starts clean.
 * StartMe must run first: it finds the controls by GameObject name and needs an InputGyro on the
 * same GameObject.
 */
using UnityEngine;

public class InputTactil : MonoBehaviour {
	
	
	private float TOUCH_SCALE_FACTOR = 0.2f;
	
	private GuiPadVertical padLeftPad;
	private GuiPadHorizontale padRightPad;
	private GuiSteerWheel padSteerPad;
	private GuiButtonRect buttonMap;
	
	private GuiPad padCenterPad;
	private GuiButton buttonBreak;
	
	private float demiTourOldY;
	private float demiTourOldX;
	
	private float previousX = 0;
	private float previousY = 0;
	
	private GuiButton buttonAction;
	
	private InputGyro inGyro;
	
	bool MapActive = false;
	
	public void StartMe()
	{
		padCenterPad = (GuiPad)GameObject.Find("CenterPad").GetComponent(typeof(GuiPad));
		buttonBreak =(GuiButton)GameObject.Find("BreakButton").GetComponent(typeof(GuiButton));
		padLeftPad = (GuiPadVertical)GameObject.Find("LeftPad").GetComponent(typeof(GuiPadVertical));
		padRightPad = (GuiPadHorizontale)GameObject.Find("RightPad").GetComponent(typeof(GuiPadHorizontale));
		padSteerPad = (GuiSteerWheel)GameObject.Find("SteerPad").GetComponent(typeof(GuiSteerWheel));
		
		inGyro = (InputGyro)gameObject.GetComponent(typeof(InputGyro));
		inGyro.StartMe();
		
		buttonMap=(GuiButtonRect)GameObject.Find("MapButton").GetComponent(typeof(GuiButtonRect));
	}
	
	public void UpdateMe(PlayerMove playerMove)
	{
		
		
		int touchCount = Input.touchCount;
		if(touchCount>0)
		{
			for(var i = 0 ; i < touchCount ; i++)
			{
				Touch touch = Input.GetTouch(i);
				
				// A new touch while the map is open only closes it and skips the map button, so
				// that touch cannot reopen the map in the same frame. It still reaches the pads
				// and the brake.
				if (MapActive && touch.phase==TouchPhase.Began)
				{
					playerMove.ShowMap(false);
					MapActive=false;
				}
				else{
				buttonMap.UpdateMe(touch);
				}
				
				padLeftPad.UpdateMe(touch);
				
				if(Config.PadMode == 1)
				{
					padRightPad.UpdateMe(touch);
				}
				else if(Config.PadMode == 2)
				{
					padSteerPad.UpdateMe(touch);
				}
				buttonBreak.UpdateMe(touch);
				padCenterPad.UpdateMe(touch);
			}
		}
		
		if(Config.PadMode==0)
		{
			inGyro.UpdateMe();
		}
		
		//Accelerating
		if(padLeftPad.status!=GuiStatus.Unactive)
		{
			if(padLeftPad.status==GuiStatus.End)
			{
				padLeftPad.ResetPad();
			}
			playerMove.Forward(padLeftPad.position.y);
		}
		//Steeering
		if(Config.PadMode == 1)
		{
			// Unlike the left pad and the wheel, the right pad's position is applied even when
			// Unactive, so Turn is called every frame in this mode.
			if(padRightPad.status==GuiStatus.End)
			{
				padRightPad.ResetPad();
			}
			playerMove.Turn(padRightPad.position.x);
		}
		else if(Config.PadMode == 2)
		{
			if(padSteerPad.status!=GuiStatus.Unactive)
			{
				if(padSteerPad.status==GuiStatus.End)
				{
					padSteerPad.ResetPad();
				}
				playerMove.Turn(padSteerPad.position);
			}
		}
		else
		{
			playerMove.Turn(inGyro.pitch);
		}
		
		if(buttonBreak.status!=GuiStatus.Unactive)
		{
			// Brakes only on the Start frame, so holding the button brakes once per press.
			if(buttonBreak.status==GuiStatus.Start)
			{
				playerMove.Breaks();
			}
			if(buttonBreak.status==GuiStatus.End)
			{
				buttonBreak.ResetButton();
			}
		}
		
		if(buttonMap.status!=GuiStatus.Unactive)
		{
			if(buttonMap.status==GuiStatus.Start)
			{
				playerMove.ShowMap(true);
				MapActive=true ;
			}
			if(buttonMap.status==GuiStatus.End)
			{
				buttonMap.ResetButton();
			}
		}
		
		if(padCenterPad.status==GuiStatus.Start)
		{
			demiTourOldX=padCenterPad.position.x;
			demiTourOldY=padCenterPad.position.y;
			previousX=demiTourOldX;
			previousY=demiTourOldY;
			playerMove.ResetView(false);
			
		}
		else if(padCenterPad.status==GuiStatus.End)
		{
			playerMove.ResetView(true);
			padCenterPad.ResetPad();
		}
		else if(padCenterPad.status==GuiStatus.Change)
			
		{
			float dx = padCenterPad.position.x - previousX;
			float dy = padCenterPad.position.y - previousY;
			
			// Rotation is 0.2 per unit of pad movement: a move of 10 right and 5 up gives
			// RotateView(-1, 2).
			if(previousY != 0)
			{
				playerMove.RotateView(-dy * TOUCH_SCALE_FACTOR , dx * TOUCH_SCALE_FACTOR);
			}
			previousX=padCenterPad.position.x;
			previousY=padCenterPad.position.y;
		}
		
		
	}
}
