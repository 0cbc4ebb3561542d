/*
 * Makes a texture sway by driving its offset with cosines of two phases that advance over time.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class TextureAnimatorLac : MonoBehaviour
{
	public Vector2 Speed;
	public Vector2 Amplitude;
	public int frameSkip;
	/// <summary>
	/// Holds the x and y phases in radians, each reset to 0 once it passes Config.TwoPi.
	/// </summary>
	public Vector2 curCount = Vector2.zero;
	
	private Vector2 curPos = Vector2.zero;
	private int frameCounter = 0;
	private Material _material;
	
	void Start()
	{
		GetComponent<Renderer>().sharedMaterial.mainTextureOffset = Vector2.zero;
		_material = GetComponent<Renderer>().material;
	}
	
	
	void Update()
	{
		frameCounter++;
		if (frameSkip > 0)
		{
			if (frameCounter < frameSkip)
			{
				return;
			}
			frameCounter = 0;
		}
		
		// Multiplying by frameSkip keeps the phase rate close to per-frame updating when frames
		// are skipped.
		curCount.x = curCount.x + Time.deltaTime * Speed.x * Mathf.Max(1, frameSkip);
		
		if (curCount.x > Config.TwoPi)
		{
			curCount.x = 0;
		}
		
		curCount.y = curCount.y + Time.deltaTime * Speed.y * Mathf.Max(1, frameSkip);
		
		if (curCount.y > Config.TwoPi)
		{
			curCount.y = 0;
		}

		// The offset swings between -Amplitude and +Amplitude. Example: a phase of 0 gives
		// +Amplitude.x, and a phase of π gives -Amplitude.x.
		curPos.x = Mathf.Cos (curCount.x) * Amplitude.x;
		curPos.y = Mathf.Cos (curCount.y) * Amplitude.y;
		
		_material.mainTextureOffset = curPos;
	}
}
