using UnityEngine;

public class TerrainSurface : MonoBehaviour
{

	/// <summary>
	/// Gets the texture mix for a position on the main terrain.
	/// </summary>
	/// <returns>The texture mix at the position.</returns>
	/// <param name="worldPos">Position. We only use the x and z coordinate. The y coordinate is not used.</param>
	public static float[] GetTextureMix (Vector3 worldPos)	{
		// calculate which splat map cell the worldPos falls within (ignoring y)
		Terrain ter = Terrain.activeTerrain;
		if (ter == null) { return null; }

		TerrainData terData = ter.terrainData;
		Vector3 terPos = ter.transform.position;
		if (terData == null) { return null; }
		int mapX = (int)(((worldPos.x - terPos.x) / terData.size.x) * terData.alphamapWidth);
		int mapZ = (int)(((worldPos.z - terPos.z) / terData.size.z) * terData.alphamapHeight);
		
		// get the splat data for this cell as a 1x1xN 3d array (where N = numTextures)
		float[,,] splatmapData = terData.GetAlphamaps (mapX, mapZ, 1, 1);
		
		// extract the 3D array data to a 1D array:
		float[] cellMix = new float[splatmapData.GetUpperBound (2) + 1];
		
		for (int n=0; n<cellMix.Length; ++n)	{
			cellMix [n] = splatmapData [0, 0, n];
		}
		
		return cellMix;
	}

	/// <summary>
	/// Gets the main texture on terrain
	/// </summary>
	/// <returns>The main texture.</returns>
	/// <param name="worldPos">World position.</param>
	public static int GetMainTexture (Vector3 worldPos)	{
		// returns the zero-based index of the most dominant texture
		// on the main terrain at this world position.
		float[] mix = GetTextureMix (worldPos);
		
		float maxMix = 0;
		int maxIndex = 0;

		if (mix != null)
		{
			// loop through each mix value and find the maximum
			for (int n = 0; n < mix.Length; ++n)
			{
				if (mix [n] > maxMix)
				{
					maxIndex = n;
					maxMix = mix [n];
				}
			}
		}
		
		return maxIndex;
	}
}
