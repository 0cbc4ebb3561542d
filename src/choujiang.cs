/*
 * Runs a spinning prize wheel limited by a daily press count. Draw counts presses per day in
 * PlayerPrefs and either starts the spin directly or hands StartMove to MFADManager.ShowVideo.
 * StartMove picks a random prize and its target direction, and Update speeds the wheel up, then
 * slows it until it points there. Raward then stores today's time, grants coins and shows a prize
 * panel, and close1 runs two seconds later. Update re-reads the stored draw date every frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class choujiang : MonoBehaviour
{
    public Vector3 targetDir;//轮盘转到的目标方向
    /// <summary>
    /// True from StartMove until endMove; Update only rotates the wheel while it is set.
    /// </summary>
    private bool isMoving;
    public float speed;
    /// <summary>
    /// 0 means idle, 1 speeding up and 2 slowing down; StartMove, Update and endMove set it.
    /// </summary>
    public int moveState;

    public GameObject image1;
    public GameObject image2;
    public GameObject image3;
    public GameObject image4;
    public GameObject image5;
    public GameObject image6;
    public GameObject image7;
    public GameObject image8;

    private DateTime tod;

    private DateTime last;
    public const string SignD = "lastDraw";

    /// <summary>
    /// Prize value from 1 to 8, chosen by StartMove and consumed by Raward.
    /// </summary>
    private int ipanduan;

    public int j;



    // Start is called before the first frame update
    void Start()
    {
        tod = DateTime.Now;

        last = Utils.ParseDay(PlayerPrefs.GetString(SignD, DateTime.MinValue.ToString()));
        targetDir = new Vector3(0, 1, 0);
    }

    // Update is called once per frame
    void Update()
    {
        tod = DateTime.Now;

        last = Utils.ParseDay(PlayerPrefs.GetString(SignD, DateTime.MinValue.ToString()));

        if (isMoving)//指示物体是否在移动。如果是真，则物体正在移动，如果是假，则物体不在移动。
        {
            //如果移动的状态是1
            if (moveState == 1 && (rotateTimer > 0 || getAngle() < 270))
            {
                rotateTimer -= Time.deltaTime;
                //如果速度小于最大速度的情况下，不断增加
                if (speed < maxSpeed)
                    speed += 1;
                transform.Rotate(new Vector3(0, 0, speed));
            }
            else
            {
                moveState = 2;
                // Each frame cuts speed to 30% while it is above minSpeed: from 10 it goes to 3,
                // 0.9 and 0.27, then holds at 0.27.
                if (speed > minSpeed)
                    speed -= 7 * speed / 10;
                // Braking continues until getAngle drops to 10 or less, and then the prize is
                // paid.
                if (getAngle() > 10)
                {
                    transform.Rotate(new Vector3(0, 0, speed));
                }
                else
                {
                    endMove();
                    Raward();
                }
            }

        }
    }
    //获取轮盘转动角度
    float getAngle()
    {
        return calAngle(targetDir, this.transform.up);
    }
    //计算两个向量之间的角度
    float calAngle(Vector3 dir1, Vector3 dir2)
    {
        // Vector3.Angle is unsigned (0 to 180), so the sign of the cross product's z picks the
        // side; the result lies in (0, 360], and exact alignment gives 360.
        float angle = Vector3.Angle(dir1, dir2);
        //超过180°时换算为360°减去夹角
        angle = Vector3.Cross(dir1, dir2).z > 0f ? angle : 360f - angle;
        return angle;
    }
    //根据传入角度计算出现场的方向向量
    Vector3 calculateDir(float endAngle)
    {
        // The +90 offset measures angles from the up axis: endAngle 0 gives (0,1,0) and 90 gives
        // (-1,0,0).
        float x = Mathf.Cos(Mathf.PI * (endAngle + 90) / 180);
        float y = Mathf.Sin(Mathf.PI * (endAngle + 90) / 180);

        return new Vector3(x, y, 0);
    }
    //停止轮盘转动
    void endMove()
    {
        speed = 0;
        isMoving = false;
        moveState = 0;
    }
    public GameObject DOlottery;

    /// <summary>
    /// Copy of the last prize value that Reward2 reads to pick the panel; it keeps its old value if
    /// no case matches.
    /// </summary>
    private int count;
    int index = 0;
    //时间
    float rotateTimer = 2f;
    public float endAngle = 100;
    public float maxSpeed = 10f;
    public float minSpeed = 0.8f;

    public int keepTime = 3;//抽奖时间
    /// <summary>
    /// StartMove picks an index uniformly, and Raward maps values to coins: 1 and 5 give 50, 2 and
    /// 6 give 200, 3 and 7 give 100, 4 and 8 give 300.
    /// </summary>
    int[] rewards = new int[] { 1, 2, 3, 4, 5, 6, 7, 8 };
    void StartMove()
    {
        //如果在移动，则调用这个函数没用
        if (isMoving)
            return;
        //随机从rewards数组获取
        var des = UnityEngine.Random.Range(0, rewards.Length);
        Debug.Log(des);
        Debug.Log("恭喜你获得" + rewards[des]);
        //示例：分别从0-7的序号占满一个圆，计算出角度
        endAngle = (des) * 360 / 8;
        targetDir = calculateDir(endAngle);
        rotateTimer = keepTime;
        isMoving = true;
        moveState = 1;
        ipanduan = rewards[des];



    }



    public void Raward()
    {
        // Stores a round-trip timestamp; Update reads it back every frame, so from then on Draw
        // sees today's date as the last draw.
        PlayerPrefs.SetString(SignD, tod.ToString("o"));


        switch (ipanduan)

        {

            case 1:
                Config.COINS = Config.COINS + 50;
                PlayerPrefs.SetInt("coins", Config.COINS);
                PlayerPrefs.Save();
                count = 1;
                break;
            case 2:
                Config.COINS = Config.COINS + 200;
                PlayerPrefs.SetInt("coins", Config.COINS);
                PlayerPrefs.Save();
                count = 2;
                break;
            case 3:
                Config.COINS = Config.COINS + 100;
                PlayerPrefs.SetInt("coins", Config.COINS);
                PlayerPrefs.Save();
                count = 3;
                break;
            case 4:
                Config.COINS = Config.COINS + 300;
                PlayerPrefs.SetInt("coins", Config.COINS);
                PlayerPrefs.Save();
                count = 4;
                break;
            case 5:
                Config.COINS = Config.COINS + 50;
                PlayerPrefs.SetInt("coins", Config.COINS);
                PlayerPrefs.Save();
                count = 5;
                break;
            case 6:
                Config.COINS = Config.COINS + 200;
                PlayerPrefs.SetInt("coins", Config.COINS);
                PlayerPrefs.Save();
                count = 6;
                break;
            case 7:
                Config.COINS = Config.COINS + 100;
                PlayerPrefs.SetInt("coins", Config.COINS);
                PlayerPrefs.Save();
                count = 7;
                break;
            case 8:
                Config.COINS = Config.COINS + 300;
                PlayerPrefs.SetInt("coins", Config.COINS);
                PlayerPrefs.Save();
                count = 8;
                break;
        }

        Reward2();
    }
    void Reward2()
    {
        // The panel shown is child count + 4 of the object named DailyLogin (1): prize 1 shows
        // child 5 and prize 8 shows child 12.
        switch (count)
        {
            case 1:
                GameObject.Find("DailyLogin (1)").transform.GetChild(5).gameObject.SetActive(true);
                Invoke("close1", 2.0f);
                break;
            case 2:
                GameObject.Find("DailyLogin (1)").transform.GetChild(6).gameObject.SetActive(true);
                Invoke("close1", 2.0f);
                break;
            case 3:
                GameObject.Find("DailyLogin (1)").transform.GetChild(7).gameObject.SetActive(true);
                Invoke("close1", 2.0f);
                break;
            case 4:
                GameObject.Find("DailyLogin (1)").transform.GetChild(8).gameObject.SetActive(true);
                Invoke("close1", 2.0f);
                break;
            case 5:
                GameObject.Find("DailyLogin (1)").transform.GetChild(9).gameObject.SetActive(true);
                Invoke("close1", 2.0f);
                break;
            case 6:
                GameObject.Find("DailyLogin (1)").transform.GetChild(10).gameObject.SetActive(true);
                Invoke("close1", 2.0f);
                break;
            case 7:
                GameObject.Find("DailyLogin (1)").transform.GetChild(11).gameObject.SetActive(true);
                Invoke("close1", 2.0f);
                break;
            case 8:
                GameObject.Find("DailyLogin (1)").transform.GetChild(12).gameObject.SetActive(true);
                Invoke("close1", 2.0f);
                break;
        }
    }

    public void Close()
    {
        DOlottery.SetActive(false);
    }


    /// <summary>
    /// Hides the eight image fields; Reward2 calls it by name through Invoke two seconds after
    /// showing a panel.
    /// </summary>
    public void close1()
    {
        image1.SetActive(false);
        image2.SetActive(false);
        image3.SetActive(false);
        image4.SetActive(false);
        image5.SetActive(false);
        image6.SetActive(false);
        image7.SetActive(false);
        image8.SetActive(false);
    }


    public void Draw()
    {

        // When the stored draw date is not today, the daily press count L resets to zero before
        // this press is counted.
        if (last.Date != tod.Date)

        {
            PlayerPrefs.SetInt("L", 0);
        }

        // Until a payout stores today's date, each press resets L and then sets it to 1; after
        // that, presses reach 2 and higher.
        PlayerPrefs.SetInt("L", PlayerPrefs.GetInt("L") + 1);
        Debug.Log(PlayerPrefs.GetInt("L"));
        if (PlayerPrefs.GetInt("L") == 1)
        {
            StartMove();

        }



        // From the second counted press of the day, the spin is handed to MFADManager.ShowVideo
        // and starts only when that delegate is invoked.
        if (PlayerPrefs.GetInt("L") >= 2)
        {

            MFADManager.ShowVideo = () =>
            {
                StartMove();

            };

            Debug.Log("12333333333333333");
        }
    }







}
