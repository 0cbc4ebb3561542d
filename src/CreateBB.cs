/*
 * A component with an object to render and an image size that defaults to 128 by 128; Main does
 * nothing.
 */
using UnityEngine;

[System.Serializable]
public class CreateBB : MonoBehaviour
{
	public GameObject objectToRender;

	public int imageWidth;

	public int imageHeight;

	public CreateBB ()
	{
		imageWidth = 128;
		imageHeight = 128;
	}

	public virtual void Main ()
	{

	}
}
