/*
 * The Menu scene's start. Awake loads the saved progress into Config (PlayerPrefs "coins", "car",
 * "tire", "renderer", the smoke colour "smokeR/G/B"; car 1 and white smoke when none was chosen),
 * builds the missions list, loads the GUI skin the OnGUI scripts share and fills the sine table
 * the traffic cars use, so that every other script of the scene finds them ready in its Start.
 * CoinsUI shows the coins, refreshed each frame as the rewards add to them. model3D is the car
 * shown in the menu, hidden while the daily reward panel is open; Awake has rotateYMenu spin its
 * first car. The buttons open the Garage and the driving scene "Game".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu46 : MonoBehaviour {

	public GameObject model3D;
	public RotateYMenu rotateYMenu;
	public GameObject dailyRewardPanel;
	public Text CoinsUI;

	void Awake()
	{
		Config.COINS = PlayerPrefs.GetInt("coins", 0);
		Config.CAR = PlayerPrefs.GetInt("car", 1);
		Config.TIRE = PlayerPrefs.GetInt("tire", 0);
		Config.RENDERER = PlayerPrefs.GetInt("renderer", 0);
		Config.COLORSMOKE = new Color(PlayerPrefs.GetFloat("smokeR", 1f), PlayerPrefs.GetFloat("smokeG", 1f), PlayerPrefs.GetFloat("smokeB", 1f));

		InitMissions.setAllMissions();
		Config.guiskin = Resources.Load<GUISkin>("GUISkin");
		CosSinFast.InitTab();
		rotateYMenu.SetCarActive(0);
	}

	void Update()
	{
		CoinsUI.text = Config.COINS.ToString();
	}

	public void OnClickDailyReward()
	{
		dailyRewardPanel.SetActive(true);
		model3D.SetActive(false);
	}

	public void OnClickGarage()
	{
		SceneManager.LoadScene("Garage");
	}

	public void OnClickPlay()
	{
		SceneManager.LoadScene("Game");
	}
}
