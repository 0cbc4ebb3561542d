/*
 * Switches the in-game dialogs on one shared canvas. Each show method turns its own panel and the
 * canvas on or off, and always hides every other panel. It also hides the drift HUD canvas while a
 * dialog is up, so at most one panel is visible. The loading, win and lost dialogs also make an ad
 * call each time they open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManageDialog : MonoBehaviour {

	public GameObject Canvas;
	public GameObject CanvasDrift;
	public GameObject PauseUI;
	public GameObject WinUI;
	public GameObject LostUI;
	public GameObject LoadingMission;
    public GameObject PauseLowFpsUI;
    public GameObject MissionsUI;

    /// <summary>
    /// Set when the achievement popup is spawned and cleared by hideAchievment.
    /// </summary>
    public bool activeAchievement = false;

    public void BackHome() {
		PlayerPrefs.SetInt ("D", 1);
		SceneManager.LoadScene("Menu");
	}

	public void showPause(bool yes) {
		if (yes) {
			Canvas.SetActive(true);
			PauseUI.SetActive(true);
		} else {
			// Passing false turns the shared canvas off as well, so closing any dialog leaves none
			// showing and brings the drift HUD back.
			Canvas.SetActive(false);
			PauseUI.SetActive(false);
		}
		WinUI.SetActive(false);
		LostUI.SetActive(false);
		LoadingMission.SetActive(false);
        PauseLowFpsUI.SetActive(false);
        MissionsUI.SetActive(false);
		CanvasDrift.SetActive(!yes);
	}

	public void showLoadingMission(bool yes) {
		if (yes) {
			Canvas.SetActive(true);
			LoadingMission.SetActive(true);
            Debug.Log("AD");
            MFADManager.ShowOPPO();
        } else {
			Canvas.SetActive(false);
			LoadingMission.SetActive(false);
		}
		WinUI.SetActive(false);
		LostUI.SetActive(false);
		PauseUI.SetActive(false);
        PauseLowFpsUI.SetActive(false);
        MissionsUI.SetActive(false);
		CanvasDrift.SetActive(!yes);

	}

	public void showWin(bool yes) {
		if (yes) {
			Canvas.SetActive(true);
			WinUI.SetActive(true); 
            Debug.Log("AD");
            // Counts wins across sessions in PlayerPrefs; a missing key reads 0, so the first win
            // stores 1.
            PlayerPrefs.SetInt("win", PlayerPrefs.GetInt("win") + 1);
            Debug.Log(PlayerPrefs.GetInt("win"));
            MFADManager.ShowOPPO();

		} else {
			Canvas.SetActive(false);
			WinUI.SetActive(false);
		}
		LoadingMission.SetActive(false);
		LostUI.SetActive(false);
		PauseUI.SetActive(false);
        PauseLowFpsUI.SetActive(false);
        MissionsUI.SetActive(false);
		CanvasDrift.SetActive(!yes);

        // Reset weather if first try fail and win at second
        PlayerPrefs.SetInt("Weather", 3);
    }

	public void showLost(bool yes) {
		if (yes) {
			Canvas.SetActive(true);
			LostUI.SetActive(true);
            Debug.Log("AD");
            MFADManager.ShowOPPO();

		} else {
			Canvas.SetActive(false);
			LostUI.SetActive(false);
		}
		LoadingMission.SetActive(false);
		WinUI.SetActive(false);
		PauseUI.SetActive(false);
        PauseLowFpsUI.SetActive(false);
        MissionsUI.SetActive(false);
		CanvasDrift.SetActive(!yes);
	} 

    public void showPauseLowFps(bool yes)
    {
        if (yes)
        {
            Canvas.SetActive(true);
            PauseLowFpsUI.SetActive(true);
        }
        else
        {
            Canvas.SetActive(false);
            PauseLowFpsUI.SetActive(false);
        }
        LoadingMission.SetActive(false);
        WinUI.SetActive(false);
        PauseUI.SetActive(false);
        LostUI.SetActive(false);
        MissionsUI.SetActive(false);
        CanvasDrift.SetActive(!yes);
    }

    public void showMissions(bool yes)
    {
        if (yes)
        {
            Canvas.SetActive(true);
            MissionsUI.SetActive(true);
        }
        else
        {
            Canvas.SetActive(false);
            MissionsUI.SetActive(false);
        }
        LoadingMission.SetActive(false);
        WinUI.SetActive(false);
        PauseUI.SetActive(false);
        PauseLowFpsUI.SetActive(false);
        LostUI.SetActive(false);
        CanvasDrift.SetActive(!yes);
    }

    // ACHIEVEMENT
    public void showAchievement()
    {
        // The popup appears 3 s after this call, and activeAchievement stays false until then.
        Invoke("ShowAchievmentNow", 3f);
        

        
    }

    void ShowAchievmentNow()
    {
        activeAchievement = true;
        // Instantiates the Achievement resource without a parent. hideAchievment only clears the
        // flag and leaves this object alone.
        Instantiate(Resources.Load("Achievement"));
    }

    public void hideAchievment()
    {
        activeAchievement = false;
    }
}
