/*
 * The bonus stars hidden in the world, the children of "MainStars". Driving the player's car
 * within PickDistance of a shown star finds it: the star hides for good (PlayerPrefs
 * "star_<index>") and the found count "findstars" (also Config.STARS) goes up; the refuel screen
 * shows that count out of 10. ActiveAllStars(false) hides every star while a mission runs, and
 * ActiveAllStars(true) shows again the ones not found yet.
 */
using UnityEngine;

public class StarsMain : MonoBehaviour {

	public float PickDistance = 4f;

	Transform[] allStars;
	bool starsActive = true;

	void Awake()
	{
		allStars = new Transform[transform.childCount];
		for (int i = 0; i < allStars.Length; i++)
		{
			allStars[i] = transform.GetChild(i);
		}
		Config.STARS = PlayerPrefs.GetInt("findstars", 0);
		ActiveAllStars(true);
	}

	public void ActiveAllStars(bool yes)
	{
		starsActive = yes;
		for (int i = 0; i < allStars.Length; i++)
		{
			allStars[i].gameObject.SetActive(yes && PlayerPrefs.GetInt("star_" + i, 0) == 0);
		}
	}

	void Update()
	{
		if (!starsActive)
			return;

		Vector3 pos = Config.MyPlayer.transform.position;
		for (int i = 0; i < allStars.Length; i++)
		{
			if (allStars[i].gameObject.activeSelf && Utils.DistanceFast(pos, allStars[i].position) < PickDistance)
			{
				allStars[i].gameObject.SetActive(false);
				PlayerPrefs.SetInt("star_" + i, 1);
				Config.STARS = PlayerPrefs.GetInt("findstars", 0) + 1;
				PlayerPrefs.SetInt("findstars", Config.STARS);
				PlayerPrefs.Save();
			}
		}
	}
}
