/*
 * Drives one entry of the mission menu. SetEnabled shows or hides its lock, goal and title;
 * SetCurrentMission tints its box green or white; a click launches the mission for its spotId.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemMission : MonoBehaviour
{

	public GameObject UnlockBt;

	private int mission;
	public MissionsGui MissionsGui;
	public Image star1;
	public Image star2;
	public Image star3;
	public Text nbMission;
	public Text DPGoal;
	public string nbDPGoal;
	public Text DPTile;
	public Image background;
	public Image box;
	public Button bt;
	public GameObject CarDamaged;
	public GameObject Locked;
	public int initMissionId;
	public int spotId;

	void start ()
	{
		mission = MissionsGui.instance.Missions;
		if (mission == 1) {
			UnlockBt.transform.localScale = new Vector3 (-287f, -169f, 0);
		}
	}

	public void OnClickBT ()
	{
		// Clicks do nothing unless Config.Step is stepShowMissions. Otherwise a Fade prefab is spawned from
		// Resources, and the mission manager prelaunches the start mission found for spotId
		// together with initMissionId.
		if(Config.Step==Config.stepShowMissions)
		{
			Object.Instantiate(Resources.Load("Fade"));
			Config.myMissionManager.PreLaunchMission (Config.myMissionManager.GetStartMissionFromSpotId(spotId), initMissionId);
		}
	}

	public void UnlockMission ()
	{
		// Assigning replaces any earlier ShowVideo callback, so only the last entry that called
		// UnlockMission gets enabled when that callback fires.
		MFADManager.ShowVideo = delegate {
			SetEnabled(true);
		};
	}
	public void SetEnabled (bool yes)
	{
		if(yes)
		{
			bt.interactable = true;
			DPGoal.text = nbDPGoal;
			DPTile.text = "漂移点数";
			Locked.SetActive(false);
		}
		else
		{
			bt.interactable = false;
			DPGoal.text = string.Empty;
			DPTile.text = string.Empty;
			Locked.SetActive(true);
			
		}
	}
	
	public void SetCurrentMission (bool yes)
	{
		if(yes)
		{
			box.color = new Color (0.4f, 1f, 0.4f);
		}
		else
		{
			box.color = Color.white;
		}

	}

	public void SetLevel (int num)
	{
		mission = MissionsGui.Missions;
		num = mission;
		UnlockBt.SetActive (true);
			}

		public void UnlockLevel ()
		{
	}

}
