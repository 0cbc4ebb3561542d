/*
 * The missions list, on "MissionsBox" under the dialogs' ManageDialog. showMissions(true) opens
 * the list's panel and refreshes every ItemMission entry from Config.AllMissions (entry i shows
 * mission i+1): its number, its drift point goal, its stars from PlayerPrefs "mission_<Id>", the
 * spot it launches, and whether it is locked. Missions is the number of the current mission, the
 * one after the highest mission already won; it and every mission before it are open, and so are
 * the first NbFreeMissions. A locked entry shows its unlock button (a rewarded video opens it).
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionsGui : MonoBehaviour {

	public static MissionsGui instance;

	public int Missions = 1;
	public int NbFreeMissions = 5;

	public ItemMission[] allItems;
	public Sprite StarOn;
	public Sprite StarOff;

	void Awake()
	{
		instance = this;
	}

	public void showMissions(bool yes)
	{
		GetComponentInParent<ManageDialog>().showMissions(yes);
		if (yes)
		{
			RefreshMissions();
		}
	}

	void RefreshMissions()
	{
		// The current mission follows the highest mission won, whatever the ones before it.
		Missions = 1;
		for (int i = 0; i < Config.AllMissions.Count; i++)
		{
			if (PlayerPrefs.GetInt("mission_" + Config.AllMissions[i].Id, 0) > 0)
			{
				Missions = i + 2;
			}
		}
		if (Missions > Config.AllMissions.Count)
		{
			Missions = Config.AllMissions.Count;
		}

		for (int i = 0; i < allItems.Length && i < Config.AllMissions.Count; i++)
		{
			OneMission mission = Config.AllMissions[i];
			ItemMission item = allItems[i];
			int num = i + 1;

			item.MissionsGui = this;
			item.initMissionId = mission.Id;
			item.spotId = mission.spotId;
			item.nbMission.text = mission.Id.ToString();
			item.nbDPGoal = Utils.FormatSpaceNumber(Mathf.FloorToInt(mission.star1));

			int star = PlayerPrefs.GetInt("mission_" + mission.Id, 0);
			item.star1.sprite = star >= 1 ? StarOn : StarOff;
			item.star2.sprite = star >= 2 ? StarOn : StarOff;
			item.star3.sprite = star >= 3 ? StarOn : StarOff;

			if (num <= Missions || num <= NbFreeMissions)
			{
				item.SetEnabled(true);
				item.UnlockBt.SetActive(false);
			}
			else
			{
				item.SetEnabled(false);
				item.SetLevel(num);
			}
			item.SetCurrentMission(num == Missions);
		}
	}
}
