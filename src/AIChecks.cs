/*
 * Supplies goal positions from the transforms gathered in Awake, choosing either a random child or
 * the child nearest a previous goal.
 */
using System;
using UnityEngine;

/// <summary>
/// RCC_ AI Checks.
/// </summary>
public class AIChecks : MonoBehaviour 
{
	public AIChecks nextId;
	private Transform [] allPos;
	public float minDistanceOK=20;
	/// <summary>
	/// Get a random child checkpoint, or the one closest to the last goal
	/// </summary>
	/// <returns>The goal.</returns>
	public Vector3 getGoal(int mode, Vector3 lastGoal)  
	{    
		// GetComponentsInChildren puts this object's own transform first, so children start at
		// index 1. Mode 2 becomes 0 or 1 at random, and with no nextId mode 0, random, is forced;
		// other modes take the child nearest lastGoal on the XZ plane. With no children the
		// object's own position is returned.
		if(allPos.Length > 1){
			if(mode==2)        
				mode= UnityEngine.Random.Range(0, 2); 
			
			if(nextId==null) 
				mode = 0;
		
			if(mode==0)
			{
				int id = UnityEngine.Random.Range(1,allPos.Length);
				return allPos[id].position;
			}
			else
			{
				int id =1;
				float distance= Vector2.Distance(new Vector2(allPos[1].position.x, allPos[1].position.z), new Vector2(lastGoal.x, lastGoal.z));
				for(int i =2; i < allPos.Length; i++)
				{
					float dist = Vector2.Distance(new Vector2(allPos[i].position.x, allPos[i].position.z), new Vector2(lastGoal.x, lastGoal.z));
					if(dist < distance)
					{
						distance=dist;
						id=i;
					}  }   return allPos[id].position;
			} 
		}
		else if(allPos.Length == 1){
			
			return allPos[0].position; 
		}
		
		return Vector3.zero; 
	} 
	void Awake() 
	{     
		allPos = GetComponentsInChildren<Transform>();   
	}
}
