/*
 * Grants a random coin prize from a five-slot table, saves the new total in PlayerPrefs, and shows
 * the prize's marker and the DOlottery object. Raward picks the slot and sets count, which Reward2
 * then uses to choose which child of the object named DailyLogin (1) to show.
 */
using UnityEngine;

public class Lottey : MonoBehaviour
{

    /// <summary>
    /// Last prize number, 1 to 5, passed on to Reward2; 0 before any draw.
    /// </summary>
    int count = 0;
    int index = 0;
    int[] rewards = new int[]{
        1, 2, 3, 4, 5
    };
    public GameObject DOlottery;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Raward()
    {
        // Random.Range with ints excludes the upper bound, so indices 0 to 4 each come up one time
        // in five; table values 1 to 5 select prizes of 100, 200, 300, 500 or 1000 coins.
        index = Random.Range(0, rewards.Length);
        Debug.Log(index);
        switch (rewards[index])
        {
            case 1:
                Config.COINS += 100;
                PlayerPrefs.SetInt("coins", Config.COINS);
                PlayerPrefs.Save();
                count = 1;
                break;
            case 2:
                Config.COINS += 200;
                PlayerPrefs.SetInt("coins", Config.COINS);
                PlayerPrefs.Save();
                count = 2;
                break;
            case 3:
                Config.COINS += 300;
                PlayerPrefs.SetInt("coins", Config.COINS);
                PlayerPrefs.Save();
                count = 3;
                break;
            case 4:
                Config.COINS += 500;
                PlayerPrefs.SetInt("coins", Config.COINS);
                PlayerPrefs.Save();
                count = 4;
                break;
            case 5:
                Config.COINS += 1000;
                PlayerPrefs.SetInt("coins", Config.COINS);
                PlayerPrefs.Save();
                count = 5;
                break;
        }
        Reward2();
        DOlottery.SetActive(true);
    }

    void Reward2()
    {
       
        // Prize 1 shows child 6 and each next prize the following child, up to child 10 for prize
        // 5; count 0 shows nothing.
        switch (count)
        {
            case 1:

                GameObject.Find("DailyLogin (1)").transform.GetChild(6).gameObject.SetActive(true);

                break;

            case 2:

                GameObject.Find("DailyLogin (1)").transform.GetChild(7).gameObject.SetActive(true);

                break;

            case 3:

                GameObject.Find("DailyLogin (1)").transform.GetChild(8).gameObject.SetActive(true);

                break;

            case 4:

                GameObject.Find("DailyLogin (1)").transform.GetChild(9).gameObject.SetActive(true);

                break;

            case 5:

                GameObject.Find("DailyLogin (1)").transform.GetChild(10).gameObject.SetActive(true);

                break;
        }
    }
    public void Close(){
        gameObject.SetActive(false);
    }
}
