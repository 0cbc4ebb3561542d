/*
 * The map opened from the map button, on "MapButton" beside its GuiButtonRect. The map is shown
 * while this component is enabled: PlayerMove.ShowMap turns it on and off, and only while
 * isActive, which ManageMission clears during a mission; it starts hidden. StartMe (ManageGUI's
 * Start) lays the map out in the middle of the screen and finds the mission spots. OnGUI draws the
 * world's top view, WorldSize units across and centred on the origin, with a mark on each mission
 * spot and the player's arrow turned to the car's heading.
 */
using UnityEngine;

public class MapGui : MonoBehaviour {

	public bool isActive = true;
	public float WorldSize = 3400f;

	Texture2D mapTexture;
	Texture2D playerTexture;
	Texture2D missionTexture;

	Rect rectMap;
	float sizeMark;
	StartMission[] allMission;

	void Awake()
	{
		enabled = false;
	}

	public void StartMe()
	{
		mapTexture = (Texture2D)Resources.Load("img/map");
		playerTexture = (Texture2D)Resources.Load("img/mapplayer");
		missionTexture = (Texture2D)Resources.Load("img/mapmission");

		float size = Screen.height * 0.9f;
		rectMap = new Rect((Screen.width - size) / 2f, (Screen.height - size) / 2f, size, size);
		sizeMark = 24f * Config.WidthRatio;

		allMission = GameObject.Find("Missions").GetComponentsInChildren<StartMission>();
	}

	void OnGUI()
	{
		if (!isActive)
			return;

		GUI.DrawTexture(rectMap, mapTexture);

		foreach (StartMission m in allMission)
		{
			Vector2 p = MapPosition(m.transform.position);
			GUI.DrawTexture(new Rect(p.x - sizeMark / 2f, p.y - sizeMark / 2f, sizeMark, sizeMark), missionTexture);
		}

		Transform player = Config.MyPlayer.transform;
		Vector2 pp = MapPosition(player.position);
		Matrix4x4 matrixBackup = GUI.matrix;
		GUIUtility.RotateAroundPivot(player.eulerAngles.y, pp);
		GUI.DrawTexture(new Rect(pp.x - sizeMark / 2f, pp.y - sizeMark / 2f, sizeMark, sizeMark), playerTexture);
		GUI.matrix = matrixBackup;
	}

	// world x to the right, world z up the screen
	Vector2 MapPosition(Vector3 pos)
	{
		return new Vector2(rectMap.x + (pos.x / WorldSize + 0.5f) * rectMap.width,
		                   rectMap.y + (0.5f - pos.z / WorldSize) * rectMap.height);
	}
}
