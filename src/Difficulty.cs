using UnityEngine;

public class Difficulty : MonoBehaviour {

    public GameObject daynight;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Open(){

        gameObject.SetActive(true);

     
        MFADManager.ShowOPPO();
    }

    public void Opendn()
    {
        gameObject.SetActive(false);
    }
}
