/*
 * Places an unlock marker at a fixed local position chosen from the mission number shown in
 * ItemMission.nbMission. The numbers 6 to 24 map to five columns at x near -214, -352, -490, -612
 * and -770, in rows at y near -50, 50, 158 and 266. Any other text leaves the position unchanged.
 * OpenPanel and ClosePanel show and hide the marker.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UnlockMission : MonoBehaviour {
	public ItemMission ItemMission;
	// Use this for initialization
	void Start () {
		Text t = ItemMission.nbMission;


		// The match is on the exact text, so a value such as "06" or one with spaces matches no
		// position.
		if (t.text == "6") {
			gameObject.transform.localPosition = new Vector3 (-214, -48, 0);
		}
		if (t.text == "7") {
			gameObject.transform.localPosition = new Vector3 (-352, -53, 0);
		}
		if (t.text == "8") {
			gameObject.transform.localPosition = new Vector3 (-490, -61, 0);
		}
		if (t.text == "9") {
			gameObject.transform.localPosition = new Vector3 (-612, -37, 0);
		}

		if (t.text == "10") {
			gameObject.transform.localPosition = new Vector3 (-770, -56, 0);
		}
		if (t.text == "11") {
			gameObject.transform.localPosition = new Vector3 (-214, 50, 0);
		}
		if (t.text == "12") {
			gameObject.transform.localPosition = new Vector3 (-352, 50, 0);
		}
		if (t.text == "13") {
			gameObject.transform.localPosition = new Vector3 (-490, 50, 0);
		}
		if (t.text == "14") {
			gameObject.transform.localPosition = new Vector3 (-612, 50, 0);
		}
		if (t.text == "15") {
			gameObject.transform.localPosition = new Vector3 (-770, 50, 0);
		}
		if (t.text == "16") {
			gameObject.transform.localPosition = new Vector3 (-214, 158, 0);
		}
		if (t.text == "17") {
			gameObject.transform.localPosition = new Vector3 (-352, 158, 0);
		}
		if (t.text == "18") {
			gameObject.transform.localPosition = new Vector3 (-490, 158, 0);
		}
		if (t.text == "19") {
			gameObject.transform.localPosition = new Vector3 (-612, 158, 0);
		}
		if (t.text == "20") {
			gameObject.transform.localPosition = new Vector3 (-770, 158, 0);
		}
		if (t.text == "21") {
			gameObject.transform.localPosition = new Vector3 (-214, 266, 0);
		}
		if (t.text == "22") {
			gameObject.transform.localPosition = new Vector3 (-352, 266, 0);
		}
		if (t.text == "23") {
			gameObject.transform.localPosition = new Vector3 (-490, 266, 0);
		}
		if (t.text == "24") {
			gameObject.transform.localPosition = new Vector3 (-617, 266, 0);
		}
	}

	// Update is called once per frame
	void Update () {

	}

	public void OpenPanel()
	{
		gameObject.SetActive (true);
	}

	public void ClosePanel()
	{
		gameObject.SetActive (false);
	}
}
