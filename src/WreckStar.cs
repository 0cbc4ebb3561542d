using UnityEngine;

public class WreckStar : MonoBehaviour {
	
	WreckMain myWaterLand;
	// Use this for initialization
	void Start () {
		myWaterLand=(WreckMain)transform.parent.GetComponent(typeof(WreckMain));
        
    }
	
	void OnTriggerEnter(Collider check){
		if(check.gameObject.layer == 8){
			gameObject.SetActive(false);
			myWaterLand.getStar();
		}
	}
}
