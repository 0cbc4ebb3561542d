/*
 * Approximates sine and cosine with 1024-entry tables covering one full turn. InitTab must run
 * before Sine or Cose, which index the arrays it builds.
 */
using UnityEngine;
public static class CosSinFast{

	
	static float[] mSin;
	static float[] mCos;
	static float mconst;
	static int lookupTableSize  = 1024;
	

	public static void InitTab(){

		
		
		mCos = new float[lookupTableSize];
		mSin = new float[lookupTableSize];


		// Table entries per radian, about 162.97.
		mconst = lookupTableSize / Config.TwoPi;

		
		float x = 0.0f;
		
		for (int i = 0; i < lookupTableSize; i++)
		{
			mSin[i] = Mathf.Sin(x);
			mCos[i] = Mathf.Cos(x);
			x += Config.TwoPi / lookupTableSize;
		}
	}
	
	public static float Sine(float radians)
	{
		radians = Mathf.Repeat(radians, Config.TwoPi);
		// Wraps the angle, then takes the entry below it (floor); the clamp keeps the index within
		// 0..1023. Example: pi/2 gives index 256, whose entry holds sin(pi/2) = 1.
		return mSin[Mathf.Clamp(Mathf.FloorToInt(radians * mconst),0,lookupTableSize-1)];
	}
	
	public static float Cose(float radians)
	{
		radians = Mathf.Repeat(radians, Config.TwoPi);
		return mCos[Mathf.Clamp(Mathf.FloorToInt(radians * mconst),0,lookupTableSize-1)];
	}
}
