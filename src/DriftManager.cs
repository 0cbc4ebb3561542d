/*
 * Drives the race HUD: other code pushes drift, race and damage values in through the Update
 * methods, and this component turns them into text, fills, colors, animations and sounds. The coin
 * total is the only part with its own state: UpdatePointFreeFlight adds earned coins to
 * Config.COINS and saves them, then sets StepDrawCoins so Update counts the display up from the
 * old total. StartRace and StopRace swap the free-flight and race panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class DriftManager : MonoBehaviour {


    [HeaderAttribute("CONFIG")]
    public GameObject canvasWheelAll;
    public Image imgWheel;
    public Text textFactor;
    public Text textPoint;
    public Text textPointEnd;
    public Text textPointTotalRace;
    public Text textPointPercent;
    public Text textRaceTime;
    public Text textRaceLap;
    public Text totalCoins;
    public AudioSource audioCoin;
    public AudioSource audio4x;
    public GameObject imgWrongWay;
    public GameObject carDamage;
    public Image imgDamageFill;
    public Text raceDriftPointLeft;
    public RectTransform myRadar;
    public GameObject FreeFlight;
    public GameObject Race;
    private Animator animPointEnd;
    /// <summary>
    /// Coin display stage: 0 idle, 1 waiting 1.3 seconds, 2 counting up from lastCoins to
    /// Config.COINS.
    /// </summary>
    private int StepDrawCoins;
    /// <summary>
    /// lastCoins is the total before the award; lastCoinsCount times stage 1, then holds the 0-to-1
    /// Lerp progress of stage 2.
    /// </summary>
    private float lastCoins;
    private float lastCoinsCount;



    #region UNITY

    void Awake () {
        canvasWheelAll.SetActive(false);
        textPoint.text = string.Empty;
        textFactor.text = string.Empty;
        textPointEnd.gameObject.SetActive(false);
        totalCoins.text = Utils.FormatSpaceNumber(Config.COINS);
        animPointEnd = textPointEnd.GetComponent<Animator>();
        imgWrongWay.SetActive(false);
        StopRace();
    }

    void Update () {
        if(StepDrawCoins > 0) {
            if(StepDrawCoins == 1) {
                lastCoinsCount += Time.deltaTime;
                // The pause keeps the "+N" suffix visible; the timer is reset so stage 2 starts
                // its Lerp at 0.
                if(lastCoinsCount > 1.3f) {
                    lastCoinsCount = 0f;
                    StepDrawCoins = 2;
                    if(audioCoin.isActiveAndEnabled) 
                        audioCoin.Play();
                }

            }else if(StepDrawCoins == 2) {
                if(lastCoins <= Config.COINS) {
                    // Progress grows 1.8 per second, so counting lasts about 0.56 seconds; from
                    // 1000 to 1123 at progress 0.5 it shows 1061.
                    lastCoinsCount += Time.deltaTime * 1.8f;
                    float shownCoins = Mathf.Lerp(lastCoins, Config.COINS, lastCoinsCount);
                    if(lastCoinsCount >= 1f) {
                        shownCoins = Config.COINS;
                        StepDrawCoins = 0;
                    }
                    totalCoins.text = Utils.FormatSpaceNumber(Mathf.FloorToInt(shownCoins));
                }
            }
        }
    }

    #endregion

    #region FUNCTION

    public void UpdateWheel(float delaydrift) {
        // Fill follows the drift charge clamped to 0..1; once the charge reaches 1 the wheel also
        // spins clockwise at 500 degrees per second.
        imgWheel.fillAmount = Mathf.Clamp01(delaydrift);
        if(delaydrift >= 1f) {
            imgWheel.rectTransform.Rotate(0, 0, -500f * Time.deltaTime);
        }
    }

    public void UpdatePoint(float point) {
        if(point == 0) {
            textPoint.text = string.Empty;
        } else {
            textPoint.text = point.ToString("F0");
        }
    }

    public void UpdateFactor(int factor) {
        if(factor == 0)
            textFactor.text = string.Empty;
        else {
            textFactor.text = factor.ToString() + "X";
            // The pulse plays only for factors above 1 and only while this component is active and
            // enabled; reaching 4X adds its own sound.
            if(factor > 1 && isActiveAndEnabled) {
                textFactor.GetComponent<Animator>().Play(0);
                if(factor == 4 && audio4x.isActiveAndEnabled) audio4x.Play();
            }
        }
    }

    /// <summary>
    /// Update when fail or end factor
    /// </summary>
    public void UpdatePointEnd(bool ok) {
        // Copies the current point text, so it must run before UpdatePoint(0) clears it. Both
        // animations depend on this object's AudioSource being active and enabled.
        textPointEnd.GetComponent<AutoDesactive>().SetAutoDesactivate(1.5f);
        textPointEnd.gameObject.SetActive(true);
        textPointEnd.text = textPoint.text;
        if(GetComponent<AudioSource>().isActiveAndEnabled) {
            if(ok) {
                animPointEnd.Play("PointGood");
                GetComponent<AudioSource>().Play();
            } else {
                animPointEnd.Play("PointBad");
            }
        }
    }

    public void UpdatePointTotalRace(int point, int percent) {
        textPointTotalRace.text = point.ToString();
        // A positive percent switches the label to its completed form and shows the bonus, e.g. 15
        // becomes "+15%".
        if(percent > 0) {
            raceDriftPointLeft.text = "漂移点数 完成 !";
            textPointPercent.text = "+" + percent.ToString() + "%";
        }else {
            raceDriftPointLeft.text = "漂移点数 剩余 ";
            textPointPercent.text = string.Empty;
        }
    }

    public void UpdatePointFreeFlight(int point) {
        lastCoinsCount = 0f;
        lastCoins = Config.COINS;
        // Coins awarded are a tenth of the points rounded down, e.g. 1234 points gives 123; the
        // old total stays shown with the gain appended until Update counts it up.
        int earnedCoins = Mathf.FloorToInt(point * 0.1f);
        Config.COINS += earnedCoins;
        totalCoins.text = Utils.FormatSpaceNumber(Mathf.FloorToInt(lastCoins)) + " <color=yellow><size=24>+" + earnedCoins + "</size></color>";
        StepDrawCoins = 1;
        PlayerPrefs.SetInt("coins", Config.COINS);
        PlayerPrefs.Save();
    }

    private void UpdateCoinsTotal() {
        totalCoins.text = Utils.FormatSpaceNumber(Mathf.FloorToInt(Config.COINS));
    }

    public void UpdateRaceTime(float t, bool forceWhite) {
        textRaceTime.text = Utils.FormatSeconds(t);
        if(t < 20f) {
            // Under 20 seconds the color flips as t times 1.5 rounds between even and odd, about
            // every two thirds of a second: t = 10 gives 15, white; t = 10.4 gives 16, red.
            // forceWhite overrides both.
            if(Mathf.RoundToInt(t * 1.5f) % 2 == 0) {
                textRaceTime.color = Color.red;
            } else {
                textRaceTime.color = Color.white;
            }
        }
        if(forceWhite) {
            textRaceTime.color = Color.white;
        }
    }

    public void UpdateRaceLap(int lap, int maxlap) {
        textRaceLap.text = lap.ToString() + "/" + maxlap.ToString();
    }

    public void UpdateWrongWay(bool ok) {
        if(imgWrongWay) {
            imgWrongWay.SetActive(ok);
        }
    }

    public void UpdateCarDamage(float p) {
        imgDamageFill.fillAmount = p;
    }

    public void StartRace() {
        FreeFlight.SetActive(false);
        Race.SetActive(true);
    }

    public void StopRace() {
        // Checked before use because Awake runs this too.
        if(FreeFlight) {
            FreeFlight.SetActive(true);
        }
        if(Race) {
            Race.SetActive(false);
        }
        UpdateCoinsTotal();
    }

    public void ShowCarDamage(bool yes) {
        carDamage.SetActive(yes);
    }

    #endregion

}
