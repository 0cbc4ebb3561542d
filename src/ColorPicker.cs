/*
 * Samples a colour from the picker image under the mouse and passes it to
 * myPaintMenu.SetColorPick. OnClickDown sets isSelecting and samples once, and OnClickUp only
 * clears the flag. The sample point is kept inside a circle, and pickerObj is moved to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorPicker : MonoBehaviour {

	public bool isSelecting;
	public GameObject pickerObj;
	public PaintMenu myPaintMenu;

	private Image imgColorPick;
	private RectTransform thisRect;
	private Canvas myCanvas;
	private Vector3 sizeColorPickBigDIV2 = Vector3.zero;

	void Start () {
	
		imgColorPick = GetComponent<Image>();
		thisRect = GetComponent<RectTransform>();

		myCanvas = GameObject.Find("Canvas").GetComponent<Canvas>();
	}
	

	public void OnClickDown()
	{
		isSelecting = true;
		OnGetColor();
	}

	public void OnClickUp()
	{
		isSelecting = false;
	}

	public void OnGetColor () {

		// Half the image width in screen pixels. The y half reuses the width, so the picker is
		// treated as square. Example: a width of 200 at scale factor 1 gives 100.
		sizeColorPickBigDIV2.x = sizeColorPickBigDIV2.y = thisRect.sizeDelta.x * myCanvas.scaleFactor/2f;
	
		Vector3 clickPos = new Vector3(Input.mousePosition.x - transform.position.x - sizeColorPickBigDIV2.x,
		                               Input.mousePosition.y-  transform.position.y - sizeColorPickBigDIV2.x, 0);

		// A point outside the circle is pulled back along the same direction to 98% of the radius,
		// so the marker stays on the disc.
		if (clickPos.sqrMagnitude > sizeColorPickBigDIV2.x*sizeColorPickBigDIV2.x) 
		{
			clickPos = clickPos.normalized*sizeColorPickBigDIV2.x*0.98f;
		}

		pickerObj.transform.position = transform.position + sizeColorPickBigDIV2 + clickPos; 

		// Maps the offset to -1..1, and the step below maps it to 0..1. Example: half 100 and
		// offset 50 give 0.5, then 0.75, then pixel round(0.75*280) = 210.
		clickPos.x = (clickPos.x / sizeColorPickBigDIV2.x);
		clickPos.y = (clickPos.y / sizeColorPickBigDIV2.x);

		
		// Normalize
		clickPos.x = (clickPos.x + 1)/2f;
		clickPos.y = (clickPos.y + 1)/2f;

		myPaintMenu.SetColorPick(imgColorPick.sprite.texture.GetPixel(Mathf.RoundToInt(clickPos.x*280),
		                                                              Mathf.RoundToInt(clickPos.y*280)));
		                         


	}

}
