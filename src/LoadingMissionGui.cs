/*
 * Drives the mission briefing and refuel dialogs. showLoadingMission fills the chosen panel from
 * Config and PlayerPrefs, resets the counters and enables this component. Update then animates the
 * waiting label every 0.2 s. After 3.8 s, or at once when Config.NOADS is set, it swaps the
 * loading button for the go button and disables itself. typeLoading selects which panel's widgets
 * all of these steps touch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingMissionGui : MonoBehaviour {

    [Header ("LOADING MISSION")]
    public Text NbMission;
	public Text NameMission;
	public Text Label1;
	public Text Label2;
	public Text Label3;
	public Text Objective;
	public Text Loading;
	public Text DriftPointGoal;
	public Text DriftCoinsPrize;
	public Image Star1;
	public Image Star2;
	public Image Star3;
	public Sprite StarOn;
    public Sprite StarOff;
    public GameObject BtGo;
	public GameObject BtLoading;
    public GameObject UILoadingMission;


    public GameObject UIRefuel;

    [Header ("REFUEL")]
    public Image foregroundProgress;
    public GameObject BtGoFUEL;
    public GameObject BtLoadingFUEL;
    public Text LoadingFUEL;
    public Text KMtext;
    public Text Speedtext;
    public Text Startext;

    /// <summary>
    /// countLoading measures the total wait for the 3.8 s gate and the refuel bar. countLoading2
    /// times the 0.2 s label ticks.
    /// </summary>
    float countLoading = 0f;
    float countLoading2 = 0f;
    /// <summary>
    /// Frame index 0 to 5 of the dot animation, advanced once per 0.2 s tick.
    /// </summary>
    int StepLoading = 0;

    int typeLoading = 0; // 0 mission 1 refuel

    void Awake() {
    }
    void Update () {
        countLoading += Time.deltaTime;
        countLoading2 += Time.deltaTime;
        if (countLoading2 > 0.2f)
        {
            countLoading2 = 0f;

            

            // Frames 0 to 5 show zero, one, two, three, two and one dots, so the label pulses
            // rather than snapping back to empty.
            if (StepLoading == 0)
            {
                if (typeLoading == 0)
                {
                    Loading.text = "请等待";
                }
                else
                {
                    LoadingFUEL.text = "加油中";
                }
            }
            else if (StepLoading == 1)
            {
                if (typeLoading == 0)
                {
                    Loading.text = "请等待.";
                }
                else
                {
                    LoadingFUEL.text = "加油中.";
                }
            }
            else if (StepLoading == 2)
            {
                if (typeLoading == 0)
                {
                    Loading.text = "请等待..";
                }
                else
                {
                    LoadingFUEL.text = "加油中..";
                }
            }
            else if (StepLoading == 3)
            {
                if (typeLoading == 0)
                {
                    Loading.text = "请等待...";
                }
                else
                {
                    LoadingFUEL.text = "加油中...";
                }
            }
            else if (StepLoading == 4)
            {
                if (typeLoading == 0)
                {
                    Loading.text = "请等待..";
                }
                else
                {
                    LoadingFUEL.text = "加油中..";
                }
            }
            else if (StepLoading == 5)
            {
                if (typeLoading == 0)
                {
                    Loading.text = "请等待.";
                }
                else
                {
                    LoadingFUEL.text = "加油中.";
                }
            }

            StepLoading++;
            // Wrapping after frame 5 makes one full pulse last six ticks, or 1.2 s.
            if (StepLoading > 5) StepLoading = 0;
        }
        // Disabling stops Update, which freezes both the label and the refuel bar at their last
        // values until showLoadingMission enables the component again.
        if (countLoading >= 3.8 || Config.NOADS) {
			enabled = false;
            if (typeLoading == 0)
            {
                BtGo.SetActive(true);
                BtLoading.SetActive(false);
            }
            else
            {
                BtGoFUEL.SetActive(true);
                BtLoadingFUEL.SetActive(false);
            }
            
        }
        // refuel progress
        if (typeLoading == 1)
        {
            // Fill is elapsed time over the 3.8 s wait. For example, 1.9 s gives 0.5, and under
            // NOADS the bar stops after its first small step.
            foregroundProgress.fillAmount = countLoading / 3.8f;
        }
    }
	public void showLoadingMission(bool yes, int type) {
		// Also toggles the shared dialog canvas through ManageDialog, and pauses all game audio
		// while the dialog is open.
		GetComponentInParent<ManageDialog>().showLoadingMission(yes);
		AudioListener.pause = yes;
        typeLoading = type;
        if (yes) {            
            if (typeLoading == 0)
            {
                UILoadingMission.SetActive(true);
                UIRefuel.SetActive(false);
                NbMission.text = "- 任务 " + Config.currentMISSION.Id.ToString() + " - ";
                NameMission.text = Config.currentMISSION.line1;
                // Stars are stored per mission id under mission_ plus the Id. A missing key reads
                // 0, and any value of 3 or more lights all three stars.
                int iStar = PlayerPrefs.GetInt("mission_" + Config.currentMISSION.Id.ToString(), 0);
                if (iStar == 0)
                {
                    Star1.sprite = StarOff;
                    Star2.sprite = StarOff;
                    Star3.sprite = StarOff;
                }
                else if (iStar == 1)
                {
                    Star1.sprite = StarOn;
                    Star2.sprite = StarOff;
                    Star3.sprite = StarOff;
                }
                else if (iStar == 2)
                {
                    Star1.sprite = StarOn;
                    Star2.sprite = StarOn;
                    Star3.sprite = StarOff;
                }
                else
                {
                    Star1.sprite = StarOn;
                    Star2.sprite = StarOn;
                    Star3.sprite = StarOn;
                }
                Label1.text = "圈数 : " + Config.currentMISSION.opt1;
                Label2.text = "时间 : " + Utils.FormatSeconds(Config.currentMISSION.opt2);
                Label3.text = "奖励 : +" + Config.currentMISSION.star2 + "% +" + Config.currentMISSION.star3 + "%";
                // The goal figure floors star1 before spaced formatting, while the objective
                // sentence below inserts star1 unformatted.
                DriftPointGoal.text = Utils.FormatSpaceNumber(Mathf.FloorToInt(Config.currentMISSION.star1));
                DriftCoinsPrize.text = Config.currentMISSION.coin.ToString("F0");
                Objective.text = "获取 <color=#00ff00ff>" + Config.currentMISSION.star1 + "</color> 漂移点数 <color=#00ff00ff>" + Utils.FormatSeconds(Config.currentMISSION.opt2) + "</color> 来赢得 <color=#00ff00ff>" + Config.currentMISSION.coin + "</color> 漂移金币";
                // Counters reset on every opening, so each briefing waits the full 3.8 s again.
                countLoading = 0f;
                countLoading2 = 0f;
                StepLoading = 0;
                BtGo.SetActive(false);
                BtLoading.SetActive(true);
                enabled = true;
            }
            else
            {
                UILoadingMission.SetActive(false);
                UIRefuel.SetActive(true);
                KMtext.text = "总距离 : " + Config.DistanceKM.ToString("F1") + " 千米";
                // Shown top speed is Config.MaxSpeed scaled by Config.SpeedAdjust, rounded to
                // whole units.
                Speedtext.text = "最大速度 : " + (Config.MaxSpeed * Config.SpeedAdjust).ToString("F0") + " 千米/小时";
                // The findstars count is displayed against a fixed total of 10.
                Startext.text = "奖励 $$$ 获取 : " + PlayerPrefs.GetInt("findstars", 0) + " / 10";
                countLoading = 0f;
                countLoading2 = 0f;
                StepLoading = 0;
                BtGoFUEL.SetActive(false);
                BtLoadingFUEL.SetActive(true);
                enabled = true;
            }
           
        } else {
			// On closing, only the refuel dialog calls ShowInt; the mission briefing does not.
			if (typeLoading != 0) ShowInt();
		}
	}

	void ShowInt() {
	}
}
