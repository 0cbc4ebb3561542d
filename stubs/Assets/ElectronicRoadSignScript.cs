// Stand-in for the LED road-sign script: holds the text the sign shows.
using UnityEngine;

public class ElectronicRoadSignScript : MonoBehaviour {

	public string text = "";

	public void SetText (string newText) {
		text = newText;
	}
}
