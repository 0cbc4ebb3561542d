/*
 * Makes a UI Text blink by lowering its alpha for timeval seconds and then raising it for timeval
 * seconds, changing it by blinkSpeed per second. Menu provides a way back to the menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TweenTextColor : MonoBehaviour {

	public float timeval = 1;
	public float blinkSpeed;
	private bool isAddAlpha = false;
	private float timer = 0;
	
	private Text t;
	
	// Use this for initialization
	void Start () {
		t = GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update () {
		timer = timer + Time.deltaTime;
		if (isAddAlpha) {
			// Add alpha channel
			t.color = t.color + new Color(0,0,0,Time.deltaTime*blinkSpeed);
			if(timer >= timeval) {
				isAddAlpha =false;
				timer = 0;
			}
		} else {
			// Sub alpha channel
			t.color = t.color - new Color(0,0,0,Time.deltaTime*blinkSpeed);
			if(timer >= timeval) {
				isAddAlpha =true;
				timer = 0;
			}
		}
	}

	public void Menu(){
		// Resets the saved key D to 0 before loading the Menu scene.
		PlayerPrefs.SetInt("D",0);
		SceneManager.LoadScene("Menu");
	}
}
