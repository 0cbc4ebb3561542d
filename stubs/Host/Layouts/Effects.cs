// Stand-in for the scene files: the effects' scene and the developer tools' scene.
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Layouts {

	static void RegisterEffects()
	{
		// Unity's SceneManager has no Register; here a scene name is tied to a function that
		// builds its objects, where Unity would load a saved scene.
		SceneManager.Register("Effects", BuildEffects);
		SceneManager.Register("Tools", () => { BuildGame(); GameObject t = Obj("Tools"); t.AddComponent<GenerateMap>(); t.AddComponent<DebugCar>(); });
		// Resources.Register is not in Unity either, which loads prefabs from Resources folders;
		// here this path is tied to a builder.
		Resources.Register("heli/SkidMark", () => { GameObject go = Obj("SkidMark"); go.AddComponent<MeshRenderer>(); return go; });
	}

	// One object for each effect script, under a camera: spinners, a kart with two aligned wheels (one driven, one
	// steered across, leaving skid marks), scrolling textures, the FPS text, a terrain of two layers (left, right).
	static void BuildEffects()
	{
		GameObject cam = Obj("Main Camera", null, new Vector3(0, 5, -20));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		Obj("RotateY").AddComponent<RotateY>();
		Add<KeepUpright>(GameObject.Find("RotateY"), "Upright");
		Obj("Turntable").AddComponent<RotateObjectAround>();
		RotateHeliMenu menu = Obj("HeliMenu").AddComponent<RotateHeliMenu>();
		menu.transform1 = Obj("Rotor1", menu.gameObject).transform;
		menu.transform2 = Obj("Rotor2", menu.gameObject).transform;
		menu.transform3 = Obj("Rotor3", menu.gameObject).transform;
		Transform wheel = Obj("RotationWheel").AddComponent<RotationWheel>().transform;
		Obj("Rotatewh").AddComponent<Rotatewh>().wh = wheel;
		Obj("Rotate").AddComponent<rotate>().axis = new Vector3(0, 90, 0);
		Painted(Obj("TextureAnimator")).AddComponent<TextureAnimator>().Speed = new Vector2(0.5f, 0);
		Painted(Obj("TextureAnimatorCascade")).AddComponent<TextureAnimatorCascade>().Speed = new Vector2(0.5f, 0);
		TextureAnimatorLac lac = Painted(Obj("TextureAnimatorLac")).AddComponent<TextureAnimatorLac>();
		lac.Speed = new Vector2(1, 2);
		lac.Amplitude = new Vector2(0.1f, 0.05f);
		Painted(Obj("UVScroller")).AddComponent<Red_UVScroller_refr>().rend = GameObject.Find("UVScroller").GetComponent<Renderer>();
		Obj("FPS").AddComponent<GUIText>().gameObject.AddComponent<fps>();

		Box(Obj("Ground", null, new Vector3(0, -0.5f, 0)), new Vector3(100, 1, 100));
		GameObject kart = Obj("Kart", null, new Vector3(0, 0.5f, 20));
		Rigidbody rb = kart.AddComponent<Rigidbody>();
		rb.mass = 100;
		rb.drag = 1;
		string[] wheels = { "Driven", "Steered" };
		for (int i = 0; i < 2; i++) {
			WheelCollider wc = Add<WheelCollider>(kart, wheels[i] + "Collider");
			wc.transform.localPosition = new Vector3(0, 0, i == 0 ? -1 : 1);
			wc.radius = 0.4f;
			wc.motorTorque = i == 0 ? 600 : 0;
			wc.steerAngle = i == 0 ? 0 : 45;
			WheelAlignment wa = Obj(wheels[i] + "Wheel", kart).AddComponent<WheelAlignment>();
			wa.CorrespondingCollider = wc;
			wa.SlipPrefab = Resources.Load<GameObject>("heli/SkidMark");
		}

		TerrainData td = new TerrainData();
		td.size = new Vector3(100, 10, 100);
		td.alphamapResolution = 16;
		td.terrainLayers = new TerrainLayer[] { new TerrainLayer(), new TerrainLayer() };
		float[,,] map = new float[16, 16, 2];
		for (int z = 0; z < 16; z++)
			for (int x = 0; x < 16; x++)
				map[z, x, x < 8 ? 0 : 1] = 1;
		td.SetAlphamaps(0, 0, map);
		GameObject terrain = Obj("Terrain", null, new Vector3(-50, 0, -50));
		terrain.AddComponent<Terrain>().terrainData = td;
		terrain.AddComponent<TerrainSurface>();
	}
}
