// Stand-in for the scene and prefab files: the Menu scene.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Layouts {

	static void RegisterMenu()
	{
		// Unity's SceneManager has no Register method; in Unity the Menu scene comes from a scene
		// file in the build, not from a method that builds its objects.
		SceneManager.Register("Menu", BuildMenu);
	}

	static void BuildMenu()
	{
		// the menu car on its turntable, with the two smoke systems CarMenu places
		GameObject model = Obj("Model3D");
		RotateYMenu turn = model.AddComponent<RotateYMenu>();
		CarMenu carMenu = Add<CarMenu>(model, "CarMenu");
		turn.Car1 = carMenu.transform;
		carMenu.SmokeParticles = new ParticleSystem[] { Add<ParticleSystem>(carMenu.gameObject, "Smoke0"), Add<ParticleSystem>(carMenu.gameObject, "Smoke1") };

		Menu46 menu = Obj("Menu46").AddComponent<Menu46>();
		menu.model3D = model;
		menu.rotateYMenu = turn;
		GameObject canvas = Obj("Canvas");
		canvas.AddComponent<Canvas>();
		menu.CoinsUI = Label(canvas, "Coins");

		// daily reward: "Panel" child 8 is the claim button, "DailyReward" children 1..7 the days' marks
		DailyReward daily = Add<DailyReward>(canvas, "DailyReward", false);
		menu.dailyRewardPanel = daily.gameObject;
		daily.menu46 = menu;
		GameObject panel = Obj("Panel", daily.gameObject);
		for (int i = 1; i <= 8; i++)
			Label(panel, i < 8 ? "Day" + i : "Title", i < 8 ? "第" + i + "天" : "每日签到");
		daily.dailyBtn = Btn(panel, "Sign", daily.OnSignClick).gameObject;
		daily.Gets = new List<GameObject>();
		for (int i = 1; i <= 7; i++)
			daily.Gets.Add(Label(daily.gameObject, "Got" + i, "已领取", false).gameObject);
		daily.CloseBtn = Btn(daily.gameObject, "Close", daily.Close, false).gameObject;
		daily.Cosin = Label(daily.gameObject, "Cosin");

		// lucky wheel panel: children 5..12 are the prizes' images
		GameObject wheelPanel = Obj("DailyLogin (1)", canvas, default(Vector3), false);
		choujiang wheel = Add<choujiang>(wheelPanel, "Wheel");
		wheel.DOlottery = wheelPanel;
		Btn(wheelPanel, "Draw", wheel.Draw);
		Btn(wheelPanel, "WheelClose", wheel.Close);
		Lottey lottery = Add<Lottey>(wheelPanel, "Lottery");
		Btn(lottery.gameObject, "Raward", lottery.Raward);
		Btn(lottery.gameObject, "Close", lottery.Close);
		lottery.DOlottery = Add<guanbi>(lottery.gameObject, "Result", false).gameObject;
		Btn(lottery.DOlottery, "Close", lottery.DOlottery.GetComponent<guanbi>().close);
		Label(wheelPanel, "WheelTitle", "幸运转盘");
		GameObject[] prizes = new GameObject[8];
		for (int i = 0; i < 8; i++)
			prizes[i] = Add<Image>(wheelPanel, "Prize" + (i + 1), false).gameObject;
		wheel.image1 = prizes[0]; wheel.image2 = prizes[1]; wheel.image3 = prizes[2]; wheel.image4 = prizes[3];
		wheel.image5 = prizes[4]; wheel.image6 = prizes[5]; wheel.image7 = prizes[6]; wheel.image8 = prizes[7];

		// difficulty panel before the drive
		Difficulty difficulty = Add<Difficulty>(canvas, "Difficulty", false);
		Label(difficulty.gameObject, "DifficultyTitle", "选择难度");
		Btn(difficulty.gameObject, "Go", menu.OnClickPlay);
		Btn(difficulty.gameObject, "Back", difficulty.Opendn);

		// credits, with the blinking way back to the menu
		GameObject credits = Obj("Credits", canvas, default(Vector3), false);
		credits.AddComponent<CreditText>();
		Btn(credits, "Close", credits.AddComponent<guanbi>().close);
		Text back = Label(credits, "BackToMenu", "返回菜单");
		TweenTextColor blink = back.gameObject.AddComponent<TweenTextColor>();
		blink.blinkSpeed = 1f;
		back.gameObject.AddComponent<Button>().onClick.AddListener(blink.Menu);

		// the menu's buttons
		Btn(canvas, "Play", difficulty.Open);
		Btn(canvas, "Garage", menu.OnClickGarage);
		Btn(canvas, "DailyRewardBtn", menu.OnClickDailyReward);
		Btn(canvas, "WheelBtn", () => wheelPanel.SetActive(true));
		Btn(canvas, "CreditsBtn", () => credits.SetActive(true));
	}
}
