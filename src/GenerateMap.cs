/*
 * Stamps a red plus at the ground position of each StartMission under the "Missions" object onto a
 * transparent 512x512 texture. When the on-screen button is pressed, it saves the result as
 * Minimap.png in the folder above the data path. Each mission's world X and Z go through
 * ProjectionMap to get pixel coordinates.
 */
using UnityEngine;


public class GenerateMap : MonoBehaviour {

    StartMission[] allLevelPositions;

    float ratioMap2D3D;

    Texture2D myMiniMap;

    int sizePNG = 512;

 
  void Awake () {

    allLevelPositions = GameObject.Find("Missions").GetComponentsInChildren<StartMission>();

    // 3400 world units span the 512-pixel image, about 0.15 pixels per unit.
    ratioMap2D3D = sizePNG / 3400.0f;

    myMiniMap = new Texture2D(sizePNG, sizePNG, TextureFormat.ARGB32, false);


    for (int i = 0; i < sizePNG; i++) {
	for ( int j = 0; j < sizePNG; j++) {

	    myMiniMap.SetPixel(i, j, Color.clear);

	}
    }

  }

  void OnGUI () {

    if (GUI.Button(new Rect(0, 0, 100, 50), "Generate Map")) {

      foreach ( StartMission mission in allLevelPositions) {

	DrawCross ( ProjectionMap (mission.transform.position.x), ProjectionMap (mission.transform.position.z) );

      }

      // SetPixel edits only reach the texture after Apply, so this must run before EncodeToPNG.
      myMiniMap.Apply();

      // Save picture

      System.IO.File.WriteAllBytes(Application.dataPath + "/../Minimap.png", myMiniMap.EncodeToPNG());

    }

  }


  int ProjectionMap ( float v) {

    // Scales, then shifts world zero to pixel 256; for example, x = -1700 gives -256 + 256 = 0.
    return (Mathf.RoundToInt( v * ratioMap2D3D + sizePNG / 2f ));

  }

  void DrawCross ( int x, int y) {

    myMiniMap.SetPixel ( x, y, Color.red);

    if (x > 0) myMiniMap.SetPixel( x - 1, y, Color.red);
    if (x < sizePNG - 1) myMiniMap.SetPixel( x + 1, y, Color.red);

    if (y > 0) myMiniMap.SetPixel( x, y - 1, Color.red);
    if (y < sizePNG -1 ) myMiniMap.SetPixel( x, y + 1, Color.red);

  }


}
