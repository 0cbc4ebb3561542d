/*
 * The pause, on "PauseBox" under the dialogs' ManageDialog. askForPause (the pause button drawn
 * by ManageGUI, still drawn during the pause) remembers the running step in Config.LastStep, sets
 * Config.Step to stepPause, stops time and sound and opens the pause dialog with the "Pause"
 * label; asked again during the pause, it resumes. onClickResume closes the dialog and goes back
 * to the remembered step; onClickHome lets time run again and goes back to the Menu.
 */
using UnityEngine;

public class PauseGui : MonoBehaviour {

	ManageDialog myDialog;
	Write myWrite;

	void Awake()
	{
		myDialog = GetComponentInParent<ManageDialog>();
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
	}

	public void askForPause()
	{
		if (Config.Step == Config.stepPause)
		{
			onClickResume();
			return;
		}

		Config.LastStep = Config.Step;
		Config.Step = Config.stepPause;
		Time.timeScale = 0f;
		AudioListener.pause = true;
		myWrite.ecrirePause();
		myDialog.showPause(true);
	}

	public void onClickResume()
	{
		if (Config.Step != Config.stepPause)
			return;

		myDialog.showPause(false);
		myWrite.clearPause();
		Time.timeScale = 1f;
		AudioListener.pause = Config.muteAll;
		Config.Step = Config.LastStep;
	}

	public void onClickHome()
	{
		Time.timeScale = 1f;
		AudioListener.pause = Config.muteAll;
		myDialog.BackHome();
	}
}
