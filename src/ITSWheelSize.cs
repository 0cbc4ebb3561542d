/*
 * Draws a yellow wire sphere sized to the attached WheelCollider's radius in the editor.
 */
using UnityEngine;

public class ITSWheelSize : MonoBehaviour
{
	void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.position, GetComponent<WheelCollider>().radius);
	}
}
