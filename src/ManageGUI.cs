/*
 * Lays out and drives the on-screen driving controls. Awake scales the base sizes by screen ratio
 * and device class, looks up each pad and button component by object name, tints them, and calls
 * SetControlRect, which positions every texture and calls its StartMe. UpdateLeftMode repeats that
 * layout. OnGUI draws the pause and garage buttons only during play-related steps. The object
 * registers itself as Config.AllControl, which mission code switches off and on to hide or show
 * all these controls at once.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class ManageGUI : MonoBehaviour {

	/// <summary>
	/// Serialized defaults only: Awake overwrites size_Pad, size_OneBTX and pad_32 before any
	/// layout runs.
	/// </summary>
	public float size_Pad = 208;
	public float size_OneBTX = 80;
    public GUITexture guiSteerPad;
    public GuiSteerWheel padSteerPad;
    public GUITexture guiLeftPad;
    public GuiPadVertical padLeftPad;
    public GUITexture guiRightPad;
    public GuiPadHorizontale padRightPad;
    public GUITexture guiCenterPad;
    public GuiPad padCenterPad;
    public Rect rectPause;
    public Rect rectCam;
    public GuiButton buttonBreak;
    public GUITexture guiBreak;
    public GuiButtonRect buttonMap;
    public MapGui myMap;
    private Texture2D Break0, Break1;
	
	private float rehausseControl;
	public float pad_32 = 32;

    private void Awake()
    {
		// Published so other scripts can disable or enable this whole control set in one call.
		Config.AllControl=this.gameObject;
        Break0 = (Texture2D)Resources.Load("img/break0");
        Break1 = (Texture2D)Resources.Load("img/break1");
		
		float ratio =Config.WidthRatio;
		float ratioH =Config.HeightRatio;
		
		// Base sizes scale with the width ratio. The tablet branches below can only shrink them
		// through Mathf.Min, while the Mini branch, tested last, overrides them outright. Example:
		// with screenDPI 164 the tablet ratio is 1.6, which caps size_Pad at 232 and size_OneBTX
		// at 136.
		size_Pad = 198*ratio;
		size_OneBTX = 96*ratio;
		pad_32 = 32*ratio;
		
		if(Config.Tablette)
		{
			ratio =	 1.6f*Config.screenDPI/  164;
			ratioH = 1.6f*Config.screenDPI/  164;
			
			size_Pad =Mathf.Min(size_Pad , 145*ratio);
			size_OneBTX =Mathf.Min(size_OneBTX , 85*ratio);
			pad_32 =Mathf.Min(pad_32 , 32*ratio);				
		}
		if(Config.MiniTablette)
		{
			ratio =	 1.6f*Config.screenDPI/  306;
			ratioH = 1.6f*Config.screenDPI/  306;
			
			size_Pad =Mathf.Min(size_Pad , 192*ratio);
			size_OneBTX =Mathf.Min(size_OneBTX , 96*ratio);
			pad_32 =Mathf.Min(pad_32 , 32*ratio);	
		}//end mini tablette
		
		if(Config.Mini)
		{
			ratio *= 1f;
			ratioH *= 1f;
		
			size_Pad = 204*ratio;
			size_OneBTX = 96*ratio;
			pad_32 = 20*ratio;
		}
		
        //LEFT PAD
        guiLeftPad = (GUITexture)GameObject.Find("LeftPad").GetComponent(typeof(GUITexture));        
        padLeftPad = (GuiPadVertical)GameObject.Find("LeftPad").GetComponent(typeof(GuiPadVertical));

        //RIGHT PAD
        guiRightPad = (GUITexture)GameObject.Find("RightPad").GetComponent(typeof(GUITexture));
        padRightPad = (GuiPadHorizontale)GameObject.Find("RightPad").GetComponent(typeof(GuiPadHorizontale));

        //STEER PAD
        guiSteerPad = (GUITexture)GameObject.Find("SteerPad").GetComponent(typeof(GUITexture));
        padSteerPad = (GuiSteerWheel)GameObject.Find("SteerPad").GetComponent(typeof(GuiSteerWheel));

        //BREAK BUTTON
        buttonBreak = (GuiButton)GameObject.Find("BreakButton").GetComponent(typeof(GuiButton));
        guiBreak = (GUITexture)GameObject.Find("BreakButton").GetComponent(typeof(GUITexture));

        //CENTER PAD
        guiCenterPad = (GUITexture)GameObject.Find("CenterPad").GetComponent(typeof(GUITexture));
        padCenterPad = (GuiPad)GameObject.Find("CenterPad").GetComponent(typeof(GuiPad));

        //MAP BUTTON
        buttonMap = (GuiButtonRect)GameObject.Find("MapButton").GetComponent(typeof(GuiButtonRect));
        myMap = (MapGui)GameObject.Find("MapButton").GetComponent(typeof(MapGui));

		pauseMenu = (PauseGui)GameObject.Find("PauseBox").GetComponent(typeof(PauseGui));

        // Shared grey, partly transparent tint for the left, right, steer and break textures; the
        // center pad is not tinted here.
        Color c = new Color(0.5f, 0.5f, 0.5f, 0.3921569f);

        guiLeftPad.color = c;
        guiRightPad.color = c;
        guiSteerPad.color = c;
        guiBreak.color = c;

        // Must run after the component lookups above, because the layout writes into every field
        // they fill.
        SetControlRect();
    }//End awake

    private void SetControlRect()
    {
		// Derived sizes: with size_Pad 198, size_OneBTX 96 and pad_32 32, size_YS is 267.3,
		// size_XS is 99, size_T2 is 69.12 and pad_Refine is 8.
		float size_YS = size_Pad * 1.35f;
		float size_XS = size_YS / 2.7f;
		float size_T2 = size_OneBTX*0.72f;
		float pad_Refine = (pad_32) / 4;
		
		float pos_xx = pad_32 + pad_Refine;
		// Left-handed mode mirrors each control to the opposite screen edge and keeps the same
		// margins.
		if(Config.leftHand)
		{
			pos_xx = Screen.width - size_XS - (pad_32+ pad_Refine);
		}	

        guiLeftPad.pixelInset = new Rect(pos_xx, pad_32 + rehausseControl, size_XS, size_Pad*1.2f);
        // Each component's StartMe is called right after its rect is set, so layout and start stay
        // paired; keep that order when moving code.
        padLeftPad.StartMe();
		
		pos_xx = Screen.width - (size_YS) - pad_32;
		
		if(Config.leftHand)
		{
			pos_xx = pad_32;
		}
        guiRightPad.pixelInset = new Rect(pos_xx, pad_32 + rehausseControl + pad_Refine, size_YS , size_XS);
        padRightPad.StartMe();
		
		pos_xx = Screen.width - (size_Pad*1.1f) - pad_32;
		if(Config.leftHand)
		{
			pos_xx = pad_32;
		}

        
        guiSteerPad.pixelInset = new Rect(pos_xx, pad_32 + rehausseControl, size_Pad*1.1f, size_Pad*1.1f);
        padSteerPad.StartMe();
		
		// The break button sits just right of the left pad: 32 + 8 + 99 + 32 = 171 pixels with the
		// example sizes.
		pos_xx = (pad_32 + pad_Refine + size_XS + pad_32);
		
		if(Config.leftHand)
		{
			pos_xx = Screen.width - size_XS - pad_32 - pad_Refine - pad_32- size_OneBTX;
		}
		
        guiBreak.pixelInset = new Rect(pos_xx , pad_32 + rehausseControl, size_OneBTX, size_OneBTX);
        buttonBreak.StartMe();
		
		float size_Map = size_Pad *0.7f;
        // The map button is a square of 0.7 × size_Pad placed at the far screen corner. It is set
        // through myRect rather than a pixel inset.
        buttonMap.myRect=new Rect(Screen.width - size_Map, Screen.height - size_Map, size_Map, size_Map);
        buttonMap.StartMe();
      
        // The center pad fills the width between side margins of size_Pad·1.1 + 1.5·pad_32 on each
        // side. It starts at 35% of screen height and is half a screen tall.
        guiCenterPad.pixelInset = new Rect(size_Pad* 1.1f+ pad_32*1.5f, Screen.height *.35f, Screen.width- (size_Pad* 1.1f + pad_32*1.5f)*2, Screen.height /2);
        padCenterPad.StartMe();
		
		// These OnGUI rects use IMGUI's top-left origin: pause sits at the corner, and the garage
		// button is one and a quarter button widths to its right.
		rectPause = new Rect(0+0,0+0, size_T2, size_T2);
        rectCam = new Rect(size_T2 * 1.25f +0,0+0, size_T2, size_T2);

		posXTool = 0;
		size_ToolX = size_OneBTX;
		posYTool = 5*Config.HeightRatio;
    }
	
	PauseGui pauseMenu;
	public float posXTool;
	public float posYTool;
	public float size_ToolX;
    private void Start()
    {
        // Starts with the off texture, Break1; passing true switches to Break0.
        RefreshBreakTexture(false);
        myMap.StartMe();

    }
    PlayerMove myMove;
    bool initGui;

    public void RefreshBreakTexture(bool onoff)
    {
        if (onoff)
        {
            guiBreak.texture = Break0;
        }
        else
        {
            guiBreak.texture = Break1;
        }
    }

    public void RefreshSecondBTTexture(bool b)
    {
    }

    void OnGUI()
    {
        GUI.skin = Config.guiskin;
        if (!initGui)
        {
            initGui = true;
        }

        // Nothing is drawn outside the gameplay, rotation and pause steps.
        if (Config.Step != Config.stepInGame && Config.Step != Config.stepInGameButNotReady && Config.Step != Config.stepRotation && Config.Step != Config.stepPause)
            return;

        //PAUSE
        if (GUI.Button(rectPause, string.Empty, "PauseBT"))
            pauseMenu.askForPause();

        // While paused, or during any mission phase, only the pause button is offered.
        if (Config.Step == Config.stepPause || Config.MissionStep != Config.mstepNone)
            return;

        //CAMERA
        if (GUI.Button(rectCam, string.Empty, "GarageBT"))
        {
			// Preferences are saved through the dialog canvas before the scene change discards
			// this scene.
			GameObject.Find("GuiManager").GetComponent<ManageDialog>().Canvas.GetComponent<UIActive>().SavePref();
			SceneManager.LoadScene("Garage");
        }

    }

    /// <summary>
    /// Rebuilds the whole layout, so a changed Config.leftHand or screen size takes effect.
    /// </summary>
    public void UpdateLeftMode()
    {
        SetControlRect();       
    }

}
