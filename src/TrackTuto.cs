/*
 * Shows a fading tutorial overlay on the first two runs only, counted in PlayerPrefs. It is
 * removed after 14 seconds, when the missions UI opens, or on pause.
 */
using UnityEngine;
#pragma warning disable 0618

public class TrackTuto : MonoBehaviour
{
    ManageDialog myDialogs;
    public CanvasRenderer[] allR;
    /// <summary>
    /// Fade rises by 3 per second from -6, so alpha stays 0 for 2 seconds and reaches 1 at about
    /// 2.33 seconds.
    /// </summary>
    float fade = -6;

    void Start()
    {
        myDialogs = GameObject.Find("GuiManager").GetComponent<ManageDialog>();
        // Tutorial resets this same counter to 0.
        int tuto = PlayerPrefs.GetInt("tutorial", 0);
        if (tuto <= 1)
        {
            tuto++;
            PlayerPrefs.SetInt("tutorial", tuto);
            PlayerPrefs.Save();
            Destroy(gameObject, 14);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (myDialogs.MissionsUI.activeSelf || Config.Step == Config.stepPause)
        {
            Destroy(gameObject);
        }
        fade += Time.deltaTime * 3;
        if (fade < 1)
        {
            for (int i = 0; i < allR.Length; i++)
            {
                allR[i].SetAlpha(Mathf.Clamp01(fade));
            }
        }
    }
}
