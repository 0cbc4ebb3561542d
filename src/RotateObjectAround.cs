/*
 * Turns this object about Y while the left mouse button is held and the mouse moves horizontally.
 * Otherwise it spins slowly at 15 degrees per second. RotateSlider sets the drag sensitivity.
 */
using UnityEngine;

[System.Serializable]
public class RotateObjectAround : MonoBehaviour {

	float SensitivityX=2f;
	public Transform RotateObject;
	public bool ButtonDown=false;
	
	public virtual void  Update (){
		if(Input.GetMouseButtonDown(0)){
			ButtonDown=true;
		}else if(Input.GetMouseButtonUp(0)){
			ButtonDown=false;
		}
		if(ButtonDown){
			float rotationX = Input.GetAxis("Mouse X") * SensitivityX;
			transform.Rotate(0f, -rotationX, 0f);
		}
		if(!ButtonDown){
			transform.Rotate(0, -15f*Time.deltaTime, 0);
		}
	}

	public virtual void  RotateSlider ( float RotateSpeed  ){
		SensitivityX=RotateSpeed;
	}

	public virtual void  Main (){}
}
