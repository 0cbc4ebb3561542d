/*
 * Spins the object by axis degrees per second in local space.
 */
using UnityEngine;

public class rotate : MonoBehaviour
{
	
	public Vector3 axis;
	
	void Start()
	{
		
	}
	
	void LateUpdate()
	{
		transform.Rotate(axis * Time.deltaTime);
	}
}
