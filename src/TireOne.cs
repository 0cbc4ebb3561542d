/*
 * Shows one tire row's price tag only while the tire is locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class TireOne : MonoBehaviour {

	public int ID;
	public int CoinNeeded;
	public GameObject goPrice;
	public Text txtPrice;

	public void RefreshUI(){
		if(isAvailable()){
			goPrice.SetActive(false);
		} else {
			goPrice.SetActive(true);
		}
		txtPrice.text=CoinNeeded.ToString();
	}

	public bool isAvailable(){
		// A tire is free when CoinNeeded is 0, or owned once the "iap-tire"+ID key holds a nonzero
		// value.
		return (CoinNeeded==0 || PlayerPrefs.GetInt("iap-tire"+ID,0)!=0);
	}

}
