/*
 * Whenever this UI object is enabled, saves travelled distance, maximum speed, the player's last
 * position and the fuel level from ToolBoard to PlayerPrefs.
 */
using UnityEngine;
#pragma warning disable 0618

public class UIActive : MonoBehaviour
{
    public ToolBoard myTool;

    void OnEnable()
    {
	    SavePref();
    }

	public void SavePref () {
        if (Config.DEBUG)
        {
            Debug.Log("Save PlayerPrefs : Kilometer " + Config.DistanceKM + " - Maxspeed " + Config.MaxSpeed + " - LastPos - Fuel");
        }
        PlayerPrefs.SetFloat("distancekm", Config.DistanceKM);
        PlayerPrefs.SetFloat("maxspeed", Config.MaxSpeed);
        // The position is stored as three separate float keys, one per axis.
        PlayerPrefs.SetFloat("lastposX", Config.MyPlayer.transform.position.x);
        PlayerPrefs.SetFloat("lastposY", Config.MyPlayer.transform.position.y);
        PlayerPrefs.SetFloat("lastposZ", Config.MyPlayer.transform.position.z);
        PlayerPrefs.Save();
        PlayerPrefs.SetFloat("fuel", myTool.FillFuelCL);
        PlayerPrefs.Save();
    }
}
