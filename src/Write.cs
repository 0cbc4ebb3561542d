/*
 * Draws the in-game heads-up display with the immediate-mode GUI and drives a separate UI canvas
 * for typed-out instructions. Other scripts call the ecrire*, Clear and Instruction* methods,
 * which only set flags and messages. Update then advances the timers, aims the direction arrow,
 * runs the wrong-way counter and types the instruction. OnGUI reads that shared state to draw,
 * showing one banner at a time in a fixed priority (pause, then intro, then mission result); each
 * banner returns before the rest of the HUD is drawn. Several labels restyle the single skin style
 * GameLabelTopLeft, so each one re-measures itself only while its init flag is cleared.
 */
using UnityEngine;
using UnityEngine.UI;


public class Write : MonoBehaviour {

	int sizeTitre;

	string msgTopLeft;
	string msgIntro;
	string msgMission;
	Color colorTopLeft;
	bool isPause;

	Rect labelRectTopLeft;
	Rect labelRectIntro;
	Rect labelRectMission;
	Rect labelRectPause;
	/// <summary>
	/// Rectangle of the mission lines; after two lines are drawn it holds the second one, and the
	/// damage gauge is placed below whatever it held at the previous draw.
	/// </summary>
	public Rect labelRectLeft;
	Rect radarRectTopLeft;
	public bool hasFailedExplication;
	public string failedExplication { get { return Config.failedExplication; } set { Config.failedExplication = value; } }
	/// <summary>
	/// Extra vertical offset added when placing the damage gauge below the mission lines; this
	/// class only reads it.
	/// </summary>
	public float nextAvailableLeftY;

	bool labelTopLeft;

	/// <summary>
	/// An init flag is false when its label must reapply its style and recompute its rectangle on
	/// the next draw; the setter methods clear it and the first draw sets it again.
	/// </summary>
	bool initLabelTopLeft;
	bool initLabelLeft;
	bool initPause;
	bool labelIntro;
	bool initLabelIntro;
	bool labelMission;
	bool initLabelMission;
	
	Color colorMission;
	Color colorRouge;
	Color colorVert;

	// un fleche pour le radar
	Texture RadarTexture;
	bool hasRadar;
	Vector2 radarCenter;
	Transform radarTarget; // le radar montre vers cette cible
	Transform radarFrom; // le radar montre de ce joueur
	/// <summary>
	/// Recomputed in Update from the player, the target and the player's yaw; its angleXZ, in
	/// degrees, rotates the arrow and feeds the wrong-way check.
	/// </summary>
	Param2Point myParam2Point;

	/// <summary>
	/// Seconds the intro banner still has to show; counted down in Update and clamped at zero.
	/// </summary>
	float deltaIntro;
	bool labelLimit;

	bool radarAlert;
	/// <summary>
	/// Seconds spent facing away, accumulated for the wrong-way warning; activeAlert turns on past
	/// 2 and turns off once this drains to zero.
	/// </summary>
	float beginCountAlert = 0f;
	bool activeAlert = false;

	void Awake()
	{	
		colorRouge = new Color(0.88f, 0f, 0f);
		colorVert = new Color(0f, 0.88f, 0f);

		hasFailedExplication = false;

		// la texture de la fleche du radar
		RadarTexture = Resources.Load("img/fleche") as Texture;

		labelRectTopLeft = new Rect(0,0,0,0);
		labelRectIntro = new Rect(0,0,0,0);
		labelRectMission = new Rect(0,0,0,0);
		labelRectPause = new Rect(0,0,0,0);
		labelRectLeft = new Rect(0,0,0,0);

		// rectangle du radar
		float originalRadarSize = 54f;
		float originalRadarSeparatorX = 0f;
		float originalRadarSeparatorY = 2f;
		// The arrow is a square 54 units wide scaled by WidthRatio, placed 2 scaled units from the
		// top.
		float radarSize = originalRadarSize * Config.WidthRatio;
		radarRectTopLeft = new Rect(originalRadarSeparatorX * Config.WidthRatio, originalRadarSeparatorY * Config.WidthRatio, radarSize, radarSize);
		// Half the square's size, added to its corner to give the rotation pivot; the next
		// statement needs a GameObject named Player in the scene when Awake runs.
		radarCenter = new Vector2((radarSize) / 2f, (radarSize) / 2f);
		
		// recupere le player
		radarFrom = GameObject.Find ("Player").transform;
		
		myParam2Point = new Param2Point();

		colorTopLeft = Color.white;
		
		isPause = false;

		//INSTRUCTION
		isInstruction = false;
		// InstructionCanvas must be assigned by Awake; the canvas stays hidden until
		// InstructionMsg shows it.
		InstructionCanvas.SetActive(false);

		//DAMAGE

		float damageWidth = 256f * Config.WidthRatio * 0.57f;
		float damageHeight = 50f * Config.WidthRatio * 0.54f;
		
		// Fill limits are measured from the gauge's right end: with WidthRatio 1 the gauge is
		// 145.92 wide, so the fill can span from 33.06 to 140.79, a range of 107.73 that OnGUI
		// scales by CarDamage.
		filldamageMax = damageWidth * 0.96484375f;
		filldamageMin = damageWidth * 0.2265625f;
		
		// Flush with the screen's right edge; the y is recomputed on every draw.
		rectTextureD = new Rect (Screen.width- damageWidth, 0, damageWidth, damageHeight);
		rectTextureFillD = new Rect (rectTextureD.x+filldamageMin,rectTextureD.y,0f,damageHeight);
		JaugeRightCurrent = JaugeDamage;
	}

	/// <summary>
	/// Sets the arrow target directly; ecrireTopLeft replaces it whenever an object named Beacon
	/// exists.
	/// </summary>
	public void changeBeacon(Transform t)
	{
		radarTarget = t;
	}
	
	// efface le texte pause
	public void clearPause()
	{
		isPause = false;
		// The pause banner restyled the shared style, so these labels must reapply their own font
		// size and colour.
		initLabelMission = false;
		initLabelTopLeft = false;
	}

	// écrire pause
	public void ecrirePause()
	{
		isPause = true;
		initPause = false;
	}

	// écrir le texte en haut à gauche
	public void ecrireTopLeft(string msg, int color, bool radar)
	{
		hasRadar =  radar;
		radarAlert = false;
		
		// The wrong-way check is armed only when the current mission's Type is typeRace.
		if(Config.currentMISSION.Type == Config.typeRace)
		{
			radarAlert = true;
		}

		// Without a Beacon the previous target is kept, and the arrow stays hidden while that
		// target is null.
		if(GameObject.Find("Beacon"))
		{
			radarTarget = GameObject.Find("Beacon").transform;
		}
		
		msgTopLeft = msg;
		// 0 is white, 1 red and 2 green; any other value keeps the previous colour.
		if(color == 0)
		{
			colorTopLeft = Color.white;
		}
		else if(color == 1)
		{
			colorTopLeft = colorRouge;
		}
		else if(color == 2)
		{
			colorTopLeft = colorVert;
		}
		labelTopLeft = true;
		initLabelTopLeft = false;
	}

	// remet à zéro les textes
	public void Clear()
	{
		// Hides every banner and the warning and ends any instruction; pause state is left as it
		// is.
		labelTopLeft = false;
		labelIntro = false;
		labelMission = false;
		labelLimit = false;

		deltaIntro = 0f;

		ecrireLimit(false, string.Empty);

		radarAlert = false;
		activeAlert = false;
		beginCountAlert = 0f;

		InstructionEnd();
	}


	void Update()
	{
		if(deltaIntro > 0f)
		{
			deltaIntro = deltaIntro - Time.deltaTime;
			if(deltaIntro <= 0f)
			{
				deltaIntro = 0f;
			}
		}

		if(hasRadar && radarTarget != null)
		{
			myParam2Point.calculParam(
				radarFrom.position,
				radarTarget.position,
				radarFrom.eulerAngles.y
				);

			// Facing more than 90 degrees away for over 2 accumulated seconds raises the warning.
			// The counter stops growing once the alert is on, for example near 2.02; turning back
			// drains it 1.5 times as fast, clearing about 1.35 s later. An angle of exactly 90
			// changes nothing.
			if(radarAlert && Config.Step == Config.stepInGame)
			{

				if(Mathf.Abs(myParam2Point.angleXZ) > 90f  && activeAlert == false)
				{
					beginCountAlert += Time.deltaTime;
					if(beginCountAlert > 2f)
					{
						activeAlert = true;
					}
				}
				else if(Mathf.Abs(myParam2Point.angleXZ) < 90f && beginCountAlert > 0f)
				{
					beginCountAlert -= Time.deltaTime * 1.5f;
					if(beginCountAlert <=0f)
					{
						activeAlert = false;
					}
				}

				// Rewritten every frame while the check runs, so the warning label always follows
				// activeAlert.
				ecrireLimit(activeAlert,"!! Wrong Way !!");
			}		
		}

		if(isInstruction)
		{
			InstructionTypeWriter();
		}
	}
	
	/// <summary>
	/// True from InstructionBegin or InstructionMsg until InstructionEnd; while it is set, OnGUI
	/// draws nothing below the warning label.
	/// </summary>
	public bool isInstruction;
	public AudioSource audioTypeWriter;
	//Canvas pour le messsage
	public GameObject InstructionCanvas;
	public Text InstructionText;

	string msgInstruction;
	int countLettreInstruction;
	
	/// <summary>
	/// Seconds after InstructionMsg at which the message closes by itself.
	/// </summary>
	float countTotalInstruction;
	/// <summary>
	/// Seconds elapsed since InstructionMsg, compared against both the start delay and the total
	/// time.
	/// </summary>
	float countDelayInstruction;
	
	/// <summary>
	/// Time accumulated toward the next letter, one letter per 0.06 s.
	/// </summary>
	float countTimeInstruction;
	
	float delayInstruction;

	//damage
	public Texture2D JaugeDamage;
	public Texture2D JaugeArrest;
	public Texture2D JaugeFill;
	public Texture2D JaugeRightCurrent;
	float filldamageMax;
	float filldamageMin;
	Rect rectTextureD;
	Rect rectTextureFillD;

	void OnGUI()
	{
		GUI.skin = Config.guiskin;
		
		GUI.depth = 1;

		// le label pour écrire la pause
		if(isPause)
		{
			string msgP = "Pause";
			// Outside MissionStep mstepNone the banner also names the current mission's Id.
			if(Config.MissionStep != Config.mstepNone)
			{
				msgP = "Pause : Mission "+Config.currentMISSION.Id;
			}

			if(!initPause)
			{
				initPause = true;
				GUI.skin.GetStyle("GameLabelTopLeft").fontSize = Mathf.RoundToInt(22f * Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").padding.right = Mathf.RoundToInt(10f * Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor = Color.white;
				
				Vector2 calcSize = GUI.skin.GetStyle("GameLabelTopLeft").CalcSize(new GUIContent (msgP));
				
				float offsetX = calcSize.x +  Mathf.RoundToInt(10f * Config.WidthRatio);
				float offsetY = calcSize.y + 4f * Config.WidthRatio;											
				// Right-aligned: the width is the measured text plus 10 scaled units, ending at
				// the screen's right edge.
				labelRectPause.x = Screen.width - offsetX;
				labelRectPause.y = 12f * Config.HeightRatio;
				labelRectPause.width = offsetX;
				labelRectPause.height = offsetY;
			}

			GUI.Label(labelRectPause, msgP, "GameLabelTopLeft");
			
			// While paused, every other label and the HUD are hidden.
			return;
		}
		
		// le label intro
		if(labelIntro && deltaIntro > 0f)
		{
			if(!initLabelIntro)
			{
				initLabelIntro = true;
				GUI.skin.GetStyle("GameLabelTopLeft").fontSize = Mathf.RoundToInt(22f * Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").padding.right = Mathf.RoundToInt(10f * Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor = Color.white;
				
				Vector2 calcSize = GUI.skin.GetStyle("GameLabelTopLeft").CalcSize(new GUIContent (msgIntro));
				
				float offsetX = calcSize.x +  Mathf.RoundToInt(10f * Config.WidthRatio);
				float offsetY = calcSize.y + 4f * Config.WidthRatio;											
				labelRectIntro.x = Screen.width - offsetX;
				labelRectIntro.y = 12f * Config.HeightRatio;
				labelRectIntro.width = offsetX;
				labelRectIntro.height = offsetY;
			}
			GUI.Label(labelRectIntro, msgIntro, "GameLabelTopLeft");
			
			return;
		}
		
		// le label mission
		if(labelMission)
		{
			if(!initLabelMission)
			{
				this.initLabelMission = true;
				GUI.skin.GetStyle("GameLabelTopLeft").fontSize = Mathf.RoundToInt(30f * Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").padding.right = Mathf.RoundToInt(10f * Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor = colorMission;
				
				Vector2 calcSize = GUI.skin.GetStyle("GameLabelTopLeft").CalcSize(new GUIContent (msgMission));
				
				float offsetX = calcSize.x +  Mathf.RoundToInt(10f * Config.WidthRatio);
				float offsetY = calcSize.y + 4f * Config.WidthRatio;											
				labelRectMission.x = Screen.width - offsetX;
				labelRectMission.y = 12f * Config.HeightRatio;
				labelRectMission.width = offsetX;
				labelRectMission.height = offsetY;
			}
			GUI.Label(labelRectMission, msgMission, "GameLabelTopLeft");
			
			return;
		}
		
		// Drawn across the full width at 15% of the screen height, under the banners since those
		// return earlier.
		if(labelLimit)
		{
			GUI.skin.GetStyle("GameLabelLimit").fontSize = Mathf.RoundToInt(32f * Config.WidthRatio);
			GUI.Label(new Rect(0,Screen.height*0.15f,Screen.width,50*Config.WidthRatio), msgLimit, "GameLabelLimit");
		}
		
		// While an instruction is active, or when Config.Step is stepIntroCam, the HUD below is skipped.
		if(isInstruction || Config.Step == Config.stepIntroCam)
		{
			return;
		}
		
		if(Config.showGUI)
		{	
			if(Config.ShowCarDamage == true)
			{ // Affichage damage
				// Stacked below the mission lines with two 4-unit gaps plus nextAvailableLeftY.
				rectTextureD.y = labelRectLeft.y + labelRectLeft.height + 4f * Config.WidthRatio + nextAvailableLeftY + 4f * Config.WidthRatio;
				rectTextureFillD.y = rectTextureD.y;
				// With the Awake numbers, a CarDamage of 0.5 gives a width of 53.87, and x places
				// the fill's right end filldamageMin from the screen edge, so the fill grows
				// leftward.
				rectTextureFillD.width = (filldamageMax - filldamageMin) * Config.CarDamage;
				rectTextureFillD.x = Screen.width- filldamageMin- rectTextureFillD.width;
				// The fill is drawn first so the gauge frame texture overlays it.
				GUI.DrawTexture(rectTextureFillD, JaugeFill);
				GUI.DrawTexture(rectTextureD, JaugeRightCurrent);
			}
			
			if(labelTopLeft)
			{
				if(!initLabelTopLeft)
				{
					this.initLabelTopLeft = true;
					GUI.skin.GetStyle("GameLabelTopLeft").fontSize = Mathf.RoundToInt(19f * Config.WidthRatio);
					GUI.skin.GetStyle("GameLabelTopLeft").padding.right = Mathf.RoundToInt(10f * Config.WidthRatio);	
					GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor = colorTopLeft;
					
					Vector2 calcSize = GUI.skin.GetStyle("GameLabelTopLeft").CalcSize(new GUIContent (msgTopLeft));
					
					float offsetX = calcSize.x +  Mathf.RoundToInt(10f * Config.WidthRatio);
					float offsetY = calcSize.y + 4f * Config.WidthRatio;											
					
					labelRectTopLeft.x = Screen.width - offsetX;
					labelRectTopLeft.y = 12f * Config.HeightRatio;
					labelRectTopLeft.width = offsetX;
					labelRectTopLeft.height = offsetY;
					
					if(hasRadar)
					{
						// The arrow sits just left of the label, overlapping it by a tenth of its
						// width; it is only moved when the label is re-measured.
						radarRectTopLeft.x = labelRectTopLeft.x - radarRectTopLeft.width*0.9f;
					}
				}
				
				GUI.Label(labelRectTopLeft, msgTopLeft, "GameLabelTopLeft");
				
				// le radar
				if(hasRadar && radarTarget != null)
				{					
					// RotateAroundPivot changes GUI.matrix, so it is restored to keep later
					// drawing unrotated.
					Matrix4x4 matrixBackup = GUI.matrix;					
					GUIUtility.RotateAroundPivot(myParam2Point.angleXZ, new Vector2(radarRectTopLeft.x+radarCenter.x, radarRectTopLeft.y+radarCenter.y));
					GUI.DrawTexture(radarRectTopLeft, RadarTexture);				
					GUI.matrix = matrixBackup;
				}
			}

			//Text Mission en haut gauche
			if(Config.MissionStep == Config.mstepInGame)
			{
				if(!initLabelLeft)
				{
					this.initLabelLeft = true;

					GUI.skin.GetStyle("GameLabelLeft").fontSize = Mathf.RoundToInt(15 * Config.WidthRatio);
					GUI.skin.GetStyle("GameLabelLeft").padding.right = Mathf.RoundToInt(10 * Config.WidthRatio);		
					GUI.skin.GetStyle("GameLabelLeft").normal.textColor = Color.white;

					GUI.skin.GetStyle("GameLabelLeft2").fontSize = Mathf.RoundToInt(13 * Config.WidthRatio);
					GUI.skin.GetStyle("GameLabelLeft2").padding.right = Mathf.RoundToInt(10 * Config.WidthRatio);		
					GUI.skin.GetStyle("GameLabelLeft2").normal.textColor = Color.white;
				}

				string msgL = string.Empty;
				string msgL2 = string.Empty;

				Color missionColor = Color.white;
				Color missionColor2 = Color.white;

				// Each mission Type fills one or two lines; a Type not listed leaves msgL empty,
				// and nothing is drawn.
				switch(Config.currentMISSION.Type)
				{					
					case Config.typeMeeting :
						msgL = "Timeleft : "+Config.winScore+" sec";
						msgL2 = "Distance : "+Config.currentScore+" m";
					break;
					
					case Config.typeShakeOff :
						msgL = "Arrest : "+(Config.CarDamage *100).ToString("F0") + " %";
					break;

					case Config.typeArrest :
						msgL = "Timeleft : " + Config.winScore + " sec";
					break;

					case Config.typeFollowMeCopter :	

						// A currentScore of -1 means no value yet and is shown as dashes;
						// otherwise winScore must parse as a float, and reaching opt2 turns the
						// line red, reaching opt1 orange.
						if(Config.currentScore != -1)
						{
							float distanceRealise = float.Parse(Config.winScore);
							if(distanceRealise >= Config.currentMISSION.opt2)
							{
								missionColor = new Color(0.9f, 0.18f, 0.18f);
							}
							else if(distanceRealise >= Config.currentMISSION.opt1)
							{
								missionColor = new Color(0.9f, 0.46f, 0.17f);
							}
							msgL = "Distance : "+Config.winScore + " m";
							msgL2 = "Max Distance : "+Config.currentScore.ToString("F1") +" m";
				
						}
						else
						{
							msgL = "Distance : -- m";
							msgL2 = "Max Distance : -- m";
						}
					break;


					case Config.typeDriveBoss :	
						msgL = "Violations : "+Config.currentScore;
						msgL2 = "Maxspeed : "+Config.currentScore2+" km/h";
					break;

					case Config.typeParcours :
					
						msgL = "Stars collected: "+Config.currentScore+" / 2";
						break;

					case Config.typeRace :
						// currentScore2 is floored to an integer before Utils.NbToPos formats it.
						msgL = "Position : " + Utils.NbToPos((int)Mathf.Floor(Config.currentScore2));
						break;

					case Config.typeCheckpoint :
						msgL = "Time : "+Config.winScore + " sec";
						// opt1 selects which yes/no condition the second line reports; any nonzero
						// currentScore counts as yes, and an opt1 outside 0 to 2 leaves the line
						// empty.
						if(Config.currentMISSION.opt1 == 0)
						{
							if(Config.currentScore != 0)
							{
								msgL2 = "Touched Cone : YES";
								missionColor2 = colorRouge;
							}
							else
							{
								msgL2 = "Touched Cone : NO";	
							}
						}
						else if(Config.currentMISSION.opt1 == 1)
						{
							if(Config.currentScore != 0)
							{
								msgL2 = "Reach 240 km/h : YES";
								missionColor2 = colorVert;
							}
							else
							{
								msgL2 = "Reach 240 km/h : NO";	
							}
						}
						else if(Config.currentMISSION.opt1 == 2)
						{
							if(Config.currentScore != 0)
							{
								msgL2 = "Touched Border : YES";
								missionColor2 = colorRouge;
							}
							else
							{
								msgL2 = "Touched Border : NO";	
							}
						}
						break;

					case Config.typeFollowMe :
						// Same threshold colouring as typeFollowMeCopter, but only the maximum distance is
						// shown.
						if(Config.currentScore != -1)
						{
							float distanceRealise = float.Parse(Config.winScore);
							if(distanceRealise >= Config.currentMISSION.opt2)
							{
								missionColor = new Color(0.9f, 0.18f, 0.18f);
							}
							else if(distanceRealise >= Config.currentMISSION.opt1)
							{
								missionColor = new Color(0.9f, 0.46f, 0.17f);
							}
							msgL = "Max Distance : "+Config.currentScore.ToString("F1") +" m";							
						}
						else
						{
							msgL = "Max Distance : -- m";	
						}
					break;	

					case Config.typeDemolition :
						msgL2 = "Timeleft : "+Config.winScore + " sec";
						msgL = "Destroyed Cars : "+Config.currentScore;
						break;

					default :

						break;
				}

				if(msgL.Length > 0)
				{
					Vector2 calcSize;
					// With two lines, the box takes the size of the wider one so both fit the same
					// right-aligned rectangle.
					if(msgL2.Length > 0)
					{
						Vector2 calcSize1 = GUI.skin.GetStyle("GameLabelLeft").CalcSize(new GUIContent (msgL));
						Vector2 calcSize2 = GUI.skin.GetStyle("GameLabelLeft2").CalcSize(new GUIContent (msgL2));

						if(calcSize1.x < calcSize2.x)
						{
							calcSize = calcSize2;
						}
						else
						{
							calcSize = calcSize1;
						}

					}
					else
					{
						calcSize = GUI.skin.GetStyle("GameLabelLeft").CalcSize(new GUIContent (msgL));
					}
					float offsetX = calcSize.x +  Mathf.RoundToInt(10f * Config.WidthRatio);
					float offsetY = calcSize.y + 6f * Config.WidthRatio;	

					labelRectLeft.x = Screen.width - offsetX;
					// Placed 6 scaled units below the top-left label's last computed rectangle,
					// even when that label is not currently shown.
					labelRectLeft.y = 6f * Config.HeightRatio + labelRectTopLeft.y + labelRectTopLeft.height;
					labelRectLeft.width = offsetX;
					labelRectLeft.height = offsetY;
		

					GUI.color = missionColor;
					GUI.Label(labelRectLeft, msgL, "GameLabelLeft");

					if(msgL2.Length > 0)
					{
						// The second line reuses the rectangle, moved down by its height plus one
						// scaled unit.
						labelRectLeft.y = labelRectLeft.y + labelRectLeft.height + 1f* Config.WidthRatio;
						GUI.color = missionColor2;
						GUI.Label(labelRectLeft, msgL2, "GameLabelLeft2");
					}
				}
			}
		}
	}

	// écrire un message au début
	public void ecrireIntro(string msg, float time)
	{
		// The banner shows for time seconds, counted down in Update.
		deltaIntro = time;
		labelIntro = true;
		initLabelIntro = false;
		msgIntro = msg;
		// The banner restyles the shared style, so these labels must reapply their own font size
		// and colour once it is gone.
		initLabelMission = false;
		initLabelTopLeft = false;
	}

	// ecrire limit
	string msgLimit;
	public void ecrireLimit(bool write, string msg)
	{
		msgLimit = msg;
		labelLimit = write;
	}
	
	// écrire le texte mission
	public void ecrireMission(string msg, int color)
	{
		// A result banner ends any running instruction first.
		InstructionEnd();

		if(color == 0)
		{
			colorMission = Color.white;
		}
		else
		{
			colorMission = colorRouge;
		}
		
		labelMission = true;
		initLabelMission = false;
		msgMission =msg;

		if(hasFailedExplication)
		{
			// The failure explanation is appended on a new line only when the flag is set.
			msgMission = msgMission+"\n"+failedExplication;
		}
	}

	//instruction

	
	//Début texte
	public void InstructionBegin() {
		// With an empty message the typewriter does nothing, but the HUD stays hidden until
		// InstructionEnd.
		isInstruction = true;
		msgInstruction = string.Empty;
	}

	//Message d'instruction - message - temps avant affichage automatique de fin
	public void InstructionMsg(string msg, float time, float delay) {                 

		isInstruction = true;
		
		countLettreInstruction = 0;

		countTimeInstruction = 0f;
		countDelayInstruction = 0f;

		delayInstruction = delay;
		
		// A time of 0 sets a 99999-second limit instead of a short auto-close.
		if(time == 0) {
			countTotalInstruction = 99999;
		} else {
			countTotalInstruction = time;
		}

		msgInstruction = msg;
		// The text restarts empty and the canvas appears before the first letter is typed.
		InstructionText.text = string.Empty;
		InstructionCanvas.SetActive(true);
	}

	//Fin message d'instruction
	public void InstructionEnd() {
		isInstruction = false;
		audioTypeWriter.Stop();
		InstructionCanvas.SetActive(false);
	}

	//type writer instructino
	void InstructionTypeWriter() {

		if(msgInstruction.Length == 0) {
			return;
		}

		// Letters wait until delayInstruction seconds have passed; once the total time is
		// exceeded, the instruction ends.
		if(countDelayInstruction < countTotalInstruction)
		{
			countDelayInstruction += Time.deltaTime;
			
			if(countDelayInstruction < delayInstruction) {
				return;
			}
			if(countDelayInstruction > countTotalInstruction) {
				InstructionEnd();
				return;
			}
		}

		// The count runs up to the full length, so the whole message shows before it stops; a
		// 10-letter message takes about 0.66 s after the delay.
		if(countLettreInstruction <= msgInstruction.Length) {
			countTimeInstruction += Time.deltaTime;

			InstructionText.text = msgInstruction.Substring(0, countLettreInstruction);
			if(countTimeInstruction  > 0.06f) {
				countTimeInstruction-=0.06f;
				countLettreInstruction++;

				// The typing sound starts at each new letter if it is not already playing.
				if(!audioTypeWriter.isPlaying) {
					audioTypeWriter.Play();
				}
			}
		} else {
			// After the last letter has been shown, the typing sound is stopped.
			if(audioTypeWriter.isPlaying) {
				audioTypeWriter.Stop();
			}

		}
	}

}
