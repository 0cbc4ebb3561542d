using UnityEngine;

public class TerrainTexture  {
	TerrainData mTerrainData;
	Terrain myTerain; 
	int mNumTextures;
	float[,,] mSplatmapData;
	Vector3 TerrainCord = new Vector3 ();
	Vector3 terPosition;
	int alphamapWidth;
	int alphamapHeight;

	public TerrainTexture()
	{
		// Get the active terrain object
		myTerain = Terrain.activeTerrain;
		terPosition = myTerain.transform.position;

		mTerrainData = myTerain.terrainData;
		alphamapWidth = mTerrainData.alphamapWidth;
		alphamapHeight = mTerrainData.alphamapHeight;
		// Get the splat map data for this terrain
		
		mSplatmapData = mTerrainData.GetAlphamaps (0, 0, alphamapWidth, alphamapHeight);
		mNumTextures = mSplatmapData.Length / (alphamapWidth * alphamapHeight);


		
	}
	
	public int GetTextureID( Vector3 playerPos )
	{
		// calculate which splat map cell the playerPos falls within
		TerrainCord.x = ((playerPos.x - terPosition.x) / mTerrainData.size.x) * alphamapWidth;
		
		TerrainCord.z = ((playerPos.z - terPosition.z) / mTerrainData.size.z) * alphamapHeight;
		
		// get the texture splat data at the playerPos
		int id = 0;
		            
		for (int n=0; n<mNumTextures; ++n)
		{
			if (mSplatmapData [(int)TerrainCord.z, (int)TerrainCord.x, n] > 0.5f)
			{
				id = n;
				break;
			}            
		}   
		
		return id ;
	}
}
