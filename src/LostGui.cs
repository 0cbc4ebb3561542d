/*
 * Shows the failure dialog one second after the lost sound starts. It picks the abort button and
 * retry label by mission step and shows Config.failedExplication once. Closing the dialog hides
 * the ad overlay and calls ShowInt, except for the one close that follows a retry click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LostGui : MonoBehaviour {

	public Text myRetry;
	public GameObject myBTAbortMission;
	public Text textFailedExplication;
	public GameObject IASi6;
	GUITexture i6Ads;
    bool dontShowInt = false;
    void Start () {
		
	}


	public void showLost(bool yes) {
		if (yes) {
			GetComponent<AudioSource>().Play ();
			Invoke ("ShowLostDialog", 1f);
		} else {
			GetComponentInParent<ManageDialog>().showLost(false);
            IASi6.SetActive(false);


            if (!dontShowInt) { ShowInt(); } else { dontShowInt = false; }
            

        }
	}
	void ShowLostDialog() {
		GetComponentInParent<ManageDialog>().showLost(true);
		// At MissionStep mstepNone the abort button is hidden and the retry button gets different label
		// text.
		if (Config.MissionStep != Config.mstepNone) {
			myBTAbortMission.SetActive(true);
			myRetry.text = "重试";
		} else {
			myBTAbortMission.SetActive(false);
			myRetry.text = "复活";
		}
        if (Config.failedExplication != string.Empty)
        {
            textFailedExplication.text = Config.failedExplication;
        }
        // Cleared after use so each explanation is shown once. When none is set, the label keeps
        // whatever text it had before.
        Config.failedExplication = string.Empty;

        i6Ads = (GUITexture)IASi6.GetComponent(typeof(GUITexture));
        float iADSSize = 250f * Config.WidthRatio;
        // The overlay is 250 units scaled by Config.WidthRatio, placed 10 from the left edge with
        // its top 12 below the top of the screen.
        i6Ads.pixelInset = new Rect(10f * Config.WidthRatio, Screen.height - iADSSize - Config.WidthRatio * 12f, iADSSize, iADSSize);
        IASi6.SetActive(true);

    }

	public void onClick_Home() {
		PlayerPrefs.SetInt ("D", 1);
		SceneManager.LoadScene("Menu");
	}

	void ShowInt() {
	}

	public void OnClickRetryMission() {
        dontShowInt = true;
		Config.myMissionManager.onClickLostEndRetry();
	}
}
