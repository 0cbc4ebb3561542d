/*
 * Draws the credits screen with IMGUI. Start computes title and text font sizes from
 * Config.WidthRatio, and OnGUI places each label at a multiple of 0.9 title heights above or below
 * the vertical centre. Config.guiskin must hold the "CreditTitre" and "CreditText" styles.
 */
using UnityEngine;

public class CreditText : MonoBehaviour {

	void Start () {
	
		sizeTitre = Mathf.RoundToInt(30*Config.WidthRatio);
		sizeText = Mathf.RoundToInt(20*Config.WidthRatio);

	}
	
	private int sizeTitre;
	private int sizeText;

	public void OnGUI(){

		GUI.skin = Config.guiskin;
		GUI.skin.GetStyle("CreditTitre").fontSize = sizeTitre; 
		GUI.skin.GetStyle("CreditText").fontSize = sizeText; 


		// Labels span the full screen width. Their y is overwritten below, so only their width and
		// height are used.
		float offset = 20*Config.HeightRealRatio;

		Rect textPos = new Rect(0,
		                        offset,
		                        Screen.width,
		                        sizeTitre);


		// Row spacing. Example: WidthRatio 1 gives size 30 and spacing 27, so the first title sits
		// 189 pixels above the centre. Row multiples that are skipped leave blank lines.
		float SpaceText = sizeTitre*0.9f;

		//TITRE
		textPos.y = Screen.height/2- SpaceText*7;
		GUI.Label(textPos,"Car RC","CreditTitre");

		
		textPos.y = Screen.height/2 - SpaceText*6;
		GUI.Label(textPos,"Example Studio © 2016","CreditText");


		textPos.y = Screen.height/2 - SpaceText*5;
		GUI.Label(textPos,"contact@studio.example","CreditText");


		textPos.y = Screen.height/2 - SpaceText*3;
		GUI.Label(textPos,"Music","CreditTitre");

		textPos.y = Screen.height/2 - SpaceText*2;
		GUI.Label(textPos,"Sam Example","CreditText");

		textPos.y = Screen.height/2;
		textPos.y = Screen.height/2 + SpaceText*1;
		GUI.Label(textPos,"Copyright","CreditTitre");


		textPos.y = Screen.height/2+ SpaceText*2;
		GUI.Label(textPos,"Parking sign : Jordan Sample","CreditText");


		textPos.y = Screen.height/2 + SpaceText*5;
		GUI.Label(textPos,"Thank you for playing","CreditTitre");
	}
}
