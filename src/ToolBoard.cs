/*
 * Draws the driving panel: a speed readout, a fuel gauge, and a missions button that blinks for a
 * while. Update adds distance and burns fuel in proportion to speed. When fuel runs out it refills
 * and may start a refuel ad. Start builds the layout from the pause rectangle and
 * Config.WidthRatio. OnGUI draws each frame from those rectangles and the current fuel level.
 */
using UnityEngine;

public class ToolBoard : MonoBehaviour {
	
	private ManageGUI myGui;
	private Rect rectLabelSpeed;
	private Rect rectImgSpeed;
	private Rect rectMissions;
	private CarPhysics myCar;
	private bool initFont;
	private int tailleTexte;
	public Texture2D JaugeFuel;
	public Texture2D JaugeFill;
	public Texture2D SpeedTxt;
	public Texture2D DistTxt;
	private Rect rectTexture;
	private Rect rectTextureFill;
	private float fillwaterMax;
	private float fillwaterMin;
	public float FillFuelCL;
    public Texture2D missionNormal;
    public Texture2D missionActive;
    private float countM;
    public bool mActive;
    private GUIStyle missionBTStyle;
    public bool warnMission = true;
    public bool warnMissionGUI = true;
    private int countDisable = -1;

	void Awake () {
		initFont=false;
		myGui=(ManageGUI)GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));
		myCar=(CarPhysics)GameObject.Find("Player").GetComponent(typeof(CarPhysics));
		// A missing key gives 0.5, and a stored value of zero or less is replaced by a full tank.
		FillFuelCL = PlayerPrefs.GetFloat("fuel",0.5f);
		if(FillFuelCL <=0f){
			FillFuelCL = 1f;
			PlayerPrefs.SetFloat("fuel",1f);
		}
		Config.DistanceKM=PlayerPrefs.GetFloat("distancekm",0f);
		Config.MaxSpeed=PlayerPrefs.GetFloat("maxspeed",0f);
	}

	void Start(){
		float height=myGui.rectPause.y + myGui.rectPause.height-2*Config.WidthRatio;
		// With WidthRatio 1, size is 115.2 and size2 is 22.5.
		float size=256*Config.WidthRatio*0.45f;
		float size2=50*Config.WidthRatio*0.45f;
		rectImgSpeed=new Rect(0,height,size,size2);
		tailleTexte = Mathf.RoundToInt(16*Config.WidthRatio);
		rectLabelSpeed=new Rect(size*0.296875f,rectImgSpeed.y,tailleTexte*6,size2);
		// Bounds of the fill bar inside the gauge texture. With size 115.2 they are about 110.25
		// and 26.1.
		fillwaterMax=size*0.95703125f;
		fillwaterMin=size*0.2265625f;
		rectTexture=new Rect(0,rectImgSpeed.y+rectImgSpeed.height+4*Config.WidthRatio,size,size2);
		rectTextureFill=new Rect(rectTexture.x+fillwaterMin,rectTexture.y,0,size2);
		rectMissions=new Rect(0,rectTexture.y+rectTexture.height+4*Config.WidthRatio,size,size*0.5f);
        Config.myMissionManager.onClickMissionsShow();
	}

    private void OnDisable()
    {
        // Counts up from -1 and stops at 1, so the second disable ends the blinking.
        if(countDisable<1){
            countDisable++;
        }
    }

    // Update is called once per frame
	void Update () {
        if(warnMission){
            // countM grows by 2 each second, so the parity of its floor flips every half second,
            // giving the blink.
            if(Mathf.FloorToInt(countM)%2==0){
                mActive =false;
            } else {
                mActive=true;
            }
            countM+=Time.deltaTime*2;
            // Blinking ends after 20 seconds (countM 40), or once countDisable reaches 1.
            if(countDisable>0 || countM>=40){
                warnMission=false;
                mActive=false;
            }
        }
        // Distance and fuel change only while Config.Step is stepInGame. Fuel also needs MissionStep to be
        // mstepNone, the same case in which the gauge is drawn.
        if(Config.Step!=Config.stepInGame){
			return;
		}

        Config.DistanceKM+=Mathf.Abs(myCar.Speed)*Time.deltaTime*0.003f;

		if(Config.MissionStep!=Config.mstepNone){
			return;
		}
		// Example: at speed 50 this burns 0.03 per second, so a full tank lasts about 33 seconds.
		FillFuelCL-=Mathf.Abs(myCar.Speed)*Time.deltaTime*0.0006f;

		if(FillFuelCL<=0){
			FillFuelCL=1f;
			PlayerPrefs.SetFloat("fuel",0.5f);

			if(!Config.NOADS)
			{
				Config.myMissionManager.LoadingRefuel();
			}
		}
	}

	void OnGUI(){
		GUI.depth = 2;
		GUI.skin = Config.guiskin;
		if(!initFont){
			initFont =true;
			GUI.skin.GetStyle("GameLabelSpeed").fontSize = tailleTexte;
			GUI.skin.GetStyle("GameLabelDist").fontSize = Mathf.RoundToInt(tailleTexte*0.8f);
            GUI.skin.GetStyle("MissionsBT").fontSize = Mathf.RoundToInt(tailleTexte*1.1f);
        }

        // Writes to the shared skin style, so every MissionsBT button shows the blink. After
        // blinking ends, one more frame sets the normal texture, and then this block stops.
        if(warnMissionGUI){
            if(missionBTStyle==null){
                missionBTStyle= GUI.skin.GetStyle("MissionsBT");
            }
            if(mActive){
                missionBTStyle.normal.background = missionActive;
            } else {
                missionBTStyle.normal.background = missionNormal;
            }
            if(!warnMission){
                warnMissionGUI=false;
            }
        }

		GUI.DrawTexture(rectImgSpeed, SpeedTxt);
		GUI.Label (rectLabelSpeed,(myCar.Speed*Config.SpeedAdjust).ToString("F0")+" km/h", "GameLabelSpeed");

		if(Config.MissionStep==Config.mstepNone){
			// Example: with a fill bar of about 84.15 wide and half a tank, the drawn fill is
			// about 42.1 wide.
			rectTextureFill.width=(fillwaterMax-fillwaterMin)*FillFuelCL;
			GUI.DrawTexture(rectTextureFill, JaugeFill);
			GUI.DrawTexture(rectTexture, JaugeFuel);
			if(GUI.Button(rectMissions,"任务 \n" + Config.myMissionManager.nbMissionFinished + "/24","MissionsBT")){
				Config.myMissionManager.onClickMissionsShow();
			}
		}
	}
}
