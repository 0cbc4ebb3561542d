/*
 * Shows a short message, then hides itself. Awake registers the instance in Config.myToast and
 * deactivates it, so Update only counts down while a message is showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour {
    float count;
    Text toastText;

    private void Awake()
    {
        toastText = this.GetComponentInChildren<Text>();
        Config.myToast = this;
        this.gameObject.SetActive(false);
        count = 0f;
    }

    private void Update()
    {
        if(count>0f){
            count -= Time.deltaTime;
            if(count<=0f){
                count = 0f;
                this.gameObject.SetActive(false);
            }
        }
    }

    public void showToast(string msg){
        // A new message restarts the full four-second timer, even if one is already showing.
        count = 4f;
        this.toastText.text = msg;
        this.gameObject.SetActive(true);
    }
}
