/*
 * Draws the car's speed with one decimal in a label centred near the bottom of the screen. The
 * label is sized from Config.WidthRatio.
 */
using UnityEngine;

public class ToolSpeed : MonoBehaviour {

	private ManageGUI myGui;
	private CarPhysics myCar;
	private bool initFont;
	private Rect rectLabel;
	private int tailleTexte;

	// Use this for initialization
	void Awake () {
		myCar=(CarPhysics)GameObject.Find("Player").GetComponent(typeof(CarPhysics));
		myGui=(ManageGUI)GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));
		initFont=false;

	}

	void Start(){
		tailleTexte = Mathf.RoundToInt(20*Config.WidthRatio);
		float w=tailleTexte*10;
		// With WidthRatio 1, the text size is 20 and the label is 200 wide. It is centred
		// horizontally and raised pad_32/4 above the bottom edge.
		rectLabel=new Rect(Screen.width/2f-w/2,Screen.height-tailleTexte-myGui.pad_32/4f,w,tailleTexte);
	}

	
	void OnGUI () {
		GUI.skin = Config.guiskin;
		if(!initFont){
			initFont =true;
			// Sets the font size only on the first OnGUI call, because the skin style is not
			// available before OnGUI.
			GUI.skin.GetStyle("GameLabelSpeed").fontSize = tailleTexte;
		}
		GUI.Label (rectLabel,(myCar.Speed*Config.SpeedAdjust).ToString("F1"), "GameLabelSpeed");
	}
}
