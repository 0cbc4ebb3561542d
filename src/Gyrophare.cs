/*
 * Pulses up to six lens flares between zero and MaxBright. Red, white and blue run a quarter wave
 * apart, and the lights stop when SetActive(false) is called.
 */
using UnityEngine;

public class Gyrophare : MonoBehaviour
{

    public bool isActive;
    
    public LensFlare blue;
    public LensFlare red;
    public LensFlare white;

    public LensFlare blue2;
    public LensFlare red2;
    public LensFlare white2;
    public float MaxBright = 6.0f;

    private float time;

    // Called at the start
    void Awake()
    {
	time = 0;
    }

    public void SetActive(bool yes)
    {

	isActive = yes;

	// A disabled MonoBehaviour gets no Update calls, so the pulsing stops along with the flares.
	enabled = isActive;

	if (blue)  blue.enabled  = yes;
	if (red)   red.enabled   = yes;
	if (white) white.enabled = yes;
	if (blue2)  blue2.enabled  = yes;
	if (red2)   red2.enabled   = yes;
	if (white2) white2.enabled = yes;

    }

    void Update()
    {

	// clignotement entre zero et MaxBright
	time += Time.deltaTime * 15;
	float MaxBrightDiv2 = MaxBright / 2.0f;
	// With MaxBright 6, brightness swings 0 to 6 around 3. Time grows by 15 radians a second, so
	// one cycle takes about 0.42 s, and blue is dark whenever red peaks.
	float brightness = MaxBrightDiv2 + MaxBrightDiv2 * Mathf.Sin (time);

	if (red)   red.brightness = brightness;
	if (red2)  red2.brightness = brightness;
	
	brightness = MaxBrightDiv2+ MaxBrightDiv2 * Mathf.Sin (time + Mathf.PI / 2.0f);

	if (white) white.brightness = brightness;
	if (white2) white2.brightness = brightness;
	
	brightness = MaxBrightDiv2+ MaxBrightDiv2 * Mathf.Sin (time + Mathf.PI);

	if (blue) blue.brightness = brightness;
	if (blue2) blue2.brightness = brightness;

    }
}
