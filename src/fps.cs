/*
 * Shows the average frame rate on this object's GUIText, refreshed every updateInterval seconds,
 * and disables itself if no GUIText is present.
 */
using UnityEngine;

[System.Serializable]
public class fps : MonoBehaviour
{

	public float updateInterval;
	float accum;
	int frames;
	float timeleft;

	public fps()
	{
		updateInterval = 0.5f;
	}
	public virtual void Start()
	{
		if(!GetComponent<GUIText>())
		{
			print("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
	}

	public virtual void Update()
	{
		timeleft -= Time.deltaTime;
		// For example, 30 frames of 1/60 s at time scale 1 sum to 1800, which averages to 60.00.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		if(timeleft <= 0.0)
		{
			string text = "" + (accum / frames).ToString("f2");
			GetComponent<GUIText>().text = text;
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}

	public virtual void Main()
	{
	}
}
