// Stand-in for the scene and prefab files: the Garage scene and the paint prefabs.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ProgressBar;

public static partial class Layouts {

	// The smoke view's colour buttons SmokeColor0..8.
	static readonly Color[] SmokeColors = { Color.white, Color.black, Color.red, new Color(1f, 0.5f, 0f), Color.yellow, new Color(0, 1, 0), new Color(0, 1, 1), new Color(0, 0, 1), new Color(1, 0, 1) };

	static void RegisterGarage()
	{
		SceneManager.Register("Garage", BuildGarage);
		foreach (string entity in new[] { "BrushEntity", "DecalEntity", "RepaintEntity" }) {
			string name = entity;
			Resources.Register("TexturePainter-Instances/" + name, () => { GameObject go = Obj(name); go.AddComponent<SpriteRenderer>(); return go; });
		}
	}

	static void BuildGarage()
	{
		GameObject camObj = Obj("Main Camera", null, new Vector3(0, 2, -5));
		camObj.tag = "MainCamera";
		Camera sceneCam = camObj.AddComponent<Camera>();
		camObj.AddComponent<AudioSource>().playOnAwake = false;	// the music: CamGarage plays it unless it is muted
		CamGarage cam = camObj.AddComponent<CamGarage>();
		Add<AudioSource>(null, "ClicButton");
		Add<EventSystem>(null, "EventSystem");

		// showroom: the camera's custom view points, the smoke behind the rear wheels, sounds
		GameObject room = Obj("Showroom");
		cam.CustumView_Tire = Obj("ViewTire", room, new Vector3(-2.6f, 0.6f, 2f)).transform;
		cam.CustumView_TireLook = Obj("ViewTireLook", room, new Vector3(-0.8f, 0.35f, 1.3f)).transform;
		cam.CustumView_Smoke = Obj("ViewSmoke", room, new Vector3(1.5f, 1.2f, -6f)).transform;
		cam.CustumView_SmokeLook = Obj("ViewSmokeLook", room, new Vector3(0, 0.3f, -1.3f)).transform;
		cam.CustumView_Buy = Obj("ViewBuy", room, new Vector3(0, 3f, -3f)).transform;
		cam.CustumView_BuyLook = Obj("ViewBuyLook", room, new Vector3(0, 0.5f, 0)).transform;
		cam.SmokeParticles = new[] { Add<ParticleSystem>(room, "SmokeFX0"), Add<ParticleSystem>(room, "SmokeFX1") };
		cam.audioViewMove = Add<AudioSource>(room, "ViewMoveSound");
		cam.audioSkidmark = Add<AudioSource>(room, "SkidSound");
		cam.audioIAP = Add<AudioSource>(room, "IAPSound");
		cam.guiColorPick = Add<GUITexture>(null, "ColorPick");
		cam.guiColorPick.texture = cam.txtColorPick = Resources.Load<Texture2D>("img/colorpick");
		cam.FPS = Obj("FPS");
		cam.FPS.AddComponent<GUIText>();
		cam.FPS.AddComponent<fps>();
		cam.MatTransparent = new Material[0];
		cam.allCars = new System.Collections.Generic.List<GameObject>(new GameObject[CarTable.GetLength(0)]);

		// the painter: brushes are laid in its container, seen by the canvas camera into the canvas texture
		TexturePainter painter = Add<TexturePainter>(null, "TexturePainter");
		painter.transform.position = new Vector3(0, -20, 0);
		painter.brushContainer = Obj("BrushContainer", painter.gameObject);
		painter.brushCursor = Obj("BrushCursor", painter.gameObject, default(Vector3), false);
		painter.brushCursor.AddComponent<SpriteRenderer>();
		painter.canvasCam = Add<Camera>(painter.gameObject, "CanvasCamera");
		painter.canvasCam.orthographic = true;
		painter.canvasCam.orthographicSize = 0.5f;
		painter.sceneCamera = sceneCam;
		painter.cursorPaint = Resources.Load<Sprite>("img/cursorpaint");
		painter.canvasTexture = new RenderTexture(512, 512, 24);
		painter.baseMaterial = new Material(Shader.Find("Standard")) { name = "canvas-base" };

		GameObject canvas = Add<Canvas>(null, "Canvas").gameObject;
		cam.CoinsUI = Label(canvas, "Coins");
		Btn(canvas, "BackBT", cam.clickBack);
		cam.viewMoveCarBT = Btn(canvas, "ViewCarBT", cam.CustumCarBT);
		cam.viewMoveTireBT = Btn(canvas, "ViewTireBT", cam.CustumTireBT);
		cam.viewMoveSmokeBT = Btn(canvas, "ViewSmokeBT", cam.CustumSmokeBT);
		cam.viewMoveBuyBT = Btn(canvas, "ViewBuyBT", cam.CustumBuyBT);
		cam.viewMovePaintBT = Btn(canvas, "ViewPaintBT", cam.CustumPaintBT);

		// car view: browse, stat bars, lock by price or by waiting days, store link
		GameObject carView = cam.CanvasCAR = Obj("CanvasCAR", canvas);
		Btn(carView, "PreviousBT", cam.PreviousCar);
		Btn(carView, "NextBT", cam.NextCar);
		cam.pointOn = Resources.Load<Sprite>("img/pointon");
		cam.pointOff = Resources.Load<Sprite>("img/pointoff");
		GameObject points = Obj("Points", carView);
		cam.allPoints = new System.Collections.Generic.List<Image>();
		for (int i = 0; i < CarTable.GetLength(0); i++) {
			cam.allPoints.Add(Add<Image>(points, "Point" + i));
			cam.allPoints[i].sprite = cam.pointOff;
		}
		ProgressBarBehaviour[] bars = new ProgressBarBehaviour[3];
		string[] barNames = { "Acc", "Speed", "Hand" };
		for (int i = 0; i < 3; i++) {
			bars[i] = Add<ProgressBarBehaviour>(carView, barNames[i]);
			Label(bars[i].gameObject, barNames[i] + "Value");
		}
		cam.progressAcc = bars[0];
		cam.progressSpeed = bars[1];
		cam.progressHand = bars[2];
		cam.gameobjectLock = Obj("Lock", carView, default(Vector3), false);
		cam.txtStarU = Label(cam.gameobjectLock, "Price");
		Btn(cam.gameobjectLock, "UnlockCarBT", cam.clickUnlockCar);
		Btn(cam.gameobjectLock, "VideoUnlockBT", cam.Unlockcar);
		cam.gameobjectLockTime = Obj("LockTime", carView, default(Vector3), false);
		cam.txtTimeUnlock = Label(cam.gameobjectLockTime, "TimeLeft");
		Btn(carView, "UpdateGameBT", cam.clickUpdateGame);

		// tire view: one row a tire with its price, unlock with coins, get coins
		GameObject tireView = cam.CanvasTIRE = Obj("CanvasTIRE", canvas, default(Vector3), false);
		TireMenu tires = tireView.AddComponent<TireMenu>();
		tires.myGarage = cam;
		tires.allTires = new TireOne[TirePrices.Length];
		for (int i = 0; i < TirePrices.Length; i++) {
			int tire = i;
			TireOne row = tires.allTires[i] = Btn(tireView, "Tire" + i, () => tires.OnClickTire(tire)).gameObject.AddComponent<TireOne>();
			row.gameObject.AddComponent<RectTransform>().position = new Vector3(600, 400 - 60 * i, 0);
			row.ID = i;
			row.CoinNeeded = TirePrices[i];
			row.goPrice = Obj("Price", row.gameObject);
			row.txtPrice = Label(row.goPrice, "TirePrice" + i);
		}
		tires.UnlockBT = Btn(tireView, "UnlockBT", tires.OnClickUnlockBT).gameObject;
		tires.BuyBT = Btn(tireView, "BuyBT", cam.CustumBuyBT).gameObject;
		tires.UnlockBT.AddComponent<RectTransform>().position = new Vector3(400, 0, 0);
		tires.BuyBT.AddComponent<RectTransform>().position = new Vector3(300, 0, 0);

		// smoke view: the colour buttons
		cam.CanvasSMOKE = Obj("CanvasSMOKE", canvas, default(Vector3), false);
		for (int i = 0; i < SmokeColors.Length; i++) {
			Color c = SmokeColors[i];
			Btn(cam.CanvasSMOKE, "SmokeColor" + i, () => cam.ChangeSmokeColor(c));
		}

		// buy view: coins for a video
		cam.CanvasBUY = Obj("CanvasBUY", canvas, default(Vector3), false);
		Btn(cam.CanvasBUY, "VideoCoinsBT", cam.VideoAD);

		// paint view: brush, repaint, decals, undo, save, finishes, colour wheel and sliders
		GameObject paintView = cam.CanvasPAINT = Obj("CanvasPAINT", canvas, default(Vector3), false);
		PaintMenu paint = cam.myPainter = paintView.AddComponent<PaintMenu>();
		paint.myTexturePainter = painter;
		paint.myGarage = cam;
		Btn(paintView, "BrushBT", paint.OnClickBrush);
		Btn(paintView, "RepaintBT", paint.OnClickRepaint);
		Btn(paintView, "UndoBT", paint.OnClickUndo);
		Btn(paintView, "SaveBT", paint.OnClickSave);
		paint.allDecals = new Sprite[3];
		for (int i = 0; i < 3; i++) {
			int n = i;
			paint.allDecals[i] = Resources.Load<Sprite>("decal/decal" + i);
			Btn(paintView, "Decal" + i, () => paint.OnClickDecal(n));
			Btn(paintView, "Renderer" + i, () => paint.OnClickRenderer(n));
		}
		Image wheel = Add<Image>(paintView, "ColorPicker");
		wheel.rectTransform.position = new Vector3(560, 40, 0);
		wheel.rectTransform.sizeDelta = new Vector2(200, 200);
		Texture2D wheelTex = new Texture2D(281, 281);
		for (int x = 0; x < 281; x++)
			for (int y = 0; y < 281; y++)
				wheelTex.SetPixel(x, y, new Color(x / 280f, y / 280f, 1f - x / 280f));
		wheel.sprite = Sprite.Create(wheelTex, new Rect(0, 0, 281, 281), new Vector2(0.5f, 0.5f));
		ColorPicker picker = wheel.gameObject.AddComponent<ColorPicker>();
		picker.myPaintMenu = paint;
		picker.pickerObj = Obj("Picker", wheel.gameObject);
		paint.colorSliders = Add<ColorPickerBySliders>(paintView, "ColorSliders");
		Slider[] rgb = new Slider[3];
		float[] start = { 75f / 255, 150f / 255, 1f };
		for (int i = 0; i < 3; i++) {
			rgb[i] = Add<Slider>(paint.colorSliders.gameObject, new[] { "Red", "Green", "Blue" }[i]);
			rgb[i].value = start[i];
		}
		paint.colorSliders.redSlider = rgb[0];
		paint.colorSliders.greenSlider = rgb[1];
		paint.colorSliders.blueSlider = rgb[2];
		paint.imgColor = Add<Image>(paintView, "Color");

		GameObject notEnough = cam.notEnoughPanel = tires.notEnoughPanel = Obj("NotEnough", canvas, default(Vector3), false);
		Label(notEnough, "NotEnoughText", "金币不足");
		Btn(notEnough, "CloseBT", () => notEnough.SetActive(false));
		Label(Add<Toast>(canvas, "Toast").gameObject, "ToastText");
	}
}
