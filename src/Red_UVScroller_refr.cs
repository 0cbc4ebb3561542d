/*
 * Scrolls two texture offsets, _DistortTex and _RefractionLayer, on one material slot at speedX
 * and speedY per second. Both offsets restart from zero whenever the component is enabled.
 */
using UnityEngine;

[System.Serializable]
public class Red_UVScroller_refr : MonoBehaviour {

	public int targetMaterialSlot;
	public float speedY = 0.5f;
	public float speedX = 0f;
	private float timeWentX = 0;
	private float timeWentY = 0;
	public Renderer rend;

	public virtual void  Awake (){
		rend = GetComponent<Renderer>();
	}

	public virtual void  Update (){
		timeWentY += Time.deltaTime * speedY;
		timeWentX += Time.deltaTime * speedX;
		
		// Renderer.materials returns this renderer's own material instances, so the scrolling
		// changes only this object's look.
		rend.materials[targetMaterialSlot].SetTextureOffset("_DistortTex", new Vector2(timeWentX, timeWentY));
		rend.materials[targetMaterialSlot].SetTextureOffset("_RefractionLayer", new Vector2(timeWentX, timeWentY));
	}

	public virtual void  OnEnable (){
		rend.materials[targetMaterialSlot].SetTextureOffset("_DistortTex", new Vector2(0f, 0f));
		rend.materials[targetMaterialSlot].SetTextureOffset("_RefractionLayer", new Vector2(0f, 0f));
		
		timeWentX = 0f;
		timeWentY = 0f;
	}

	public virtual void  Main (){}
}
