/*
 * Runs the tire-choice screen in the garage. Each click on a tire shows an ad via MFADManager and
 * previews that tire on the car. An owned tire becomes the saved choice at once. A locked tire
 * shows the unlock and buy buttons on its row. SelectedTire ties a click to the later unlock
 * button, which spends coins, records ownership in PlayerPrefs and saves the tire.
 */
using UnityEngine;

public class TireMenu : MonoBehaviour {

	public GameObject notEnoughPanel;
	public CamGarage myGarage;
	public TireOne[] allTires;
	public GameObject UnlockBT;
	public GameObject BuyBT;


	public int SelectedTire;

	void OnEnable(){
		RefreshUI();
	}

	/// <summary>
	/// Hides both purchase buttons, so reopening the menu never leaves them on a row from an
	/// earlier click.
	/// </summary>
	void RefreshUI(){
		foreach(TireOne tireOne in allTires){
			tireOne.RefreshUI();
		}
		UnlockBT.SetActive(false);
		BuyBT.SetActive(false);
	}

	public void OnClickTire(int i){
        
        Debug.Log("AD");
          MFADManager.ShowOPPO();
        SelectedTire=i;
		myGarage.audioClic.Play();
		if(allTires[i].isAvailable()){
			SaveTire();
			// SaveTire has just set Config.TIRE to allTires[i].ID, so this previews the tire that
			// was saved.
			myGarage.ChangeTire(Config.TIRE);
		} else {
			// Locked tire: the buttons are moved to the clicked row's height and the tire is
			// previewed without being saved.
			UnlockBT.SetActive(true);
			BuyBT.SetActive(true);
			Vector3 tempPos = UnlockBT.GetComponent<RectTransform>().position;
			tempPos.y=allTires[i].GetComponent<RectTransform>().position.y;
			UnlockBT.GetComponent<RectTransform>().position = tempPos;

			tempPos = BuyBT.GetComponent<RectTransform>().position;
			tempPos.y=allTires[i].GetComponent<RectTransform>().position.y;
			BuyBT.GetComponent<RectTransform>().position = tempPos;

			myGarage.ChangeTire(allTires[i].ID);
		}
	}

	public void OnClickUnlockBT(){
		myGarage.audioClic.Play();
		// Uses SelectedTire, so it relies on an earlier OnClickTire.
		int cost = allTires[SelectedTire].CoinNeeded;

		// Example: 100 coins and a cost of 150 gives -50, so the not-enough branch runs.
		if(Config.COINS-cost>=0){
			Config.COINS = Config.COINS-cost;
			myGarage.RefreshCoinUI();
			PlayerPrefs.SetInt("coins",Config.COINS);
			allTires[SelectedTire].RefreshUI();
			PlayerPrefs.SetInt ("iap-tire"+allTires[SelectedTire].ID,1);
			SaveTire();
			// Runs after the ownership key is written, so every row and button reflects the
			// purchase.
			RefreshUI();
			Config.myToast.showToast("解锁车胎!");
		} else {
			notEnoughPanel.SetActive(true);
            
            Debug.Log("AD");
         MFADManager.ShowOPPO();
            Config.myToast.showToast("您没有足够的金币");
		}
	}

	void SaveTire(){
		UnlockBT.SetActive(false);
		BuyBT.SetActive(false);
		Config.TIRE=allTires[SelectedTire].ID;
		PlayerPrefs.SetInt("tire", Config.TIRE);
		PlayerPrefs.Save();
	}


}
