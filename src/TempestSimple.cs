/*
 * Adds a storm to a rescue mission: stormy skybox and fog while the object lives, plus random
 * gusts. Awake starts the ForceForce/StopForce Invoke loop after 3.5 seconds. FixedUpdate pushes
 * the helicopter and eases its roll.
 */
using UnityEngine;

public class TempestSimple : MonoBehaviour
{

    public Material skyTempest;
    private Material skyOrigin;


    void Awake()
    {
        myHeli = GameObject.Find("Player").GetComponent<HelicopterController>();
        skyOrigin = RenderSettings.skybox;
        RenderSettings.skybox = skyTempest;
        RenderSettings.fog = true;

        // Gusts begin 3.5 seconds after Awake, with no intro step to wait for.
        Invoke("ForceForce", 3.5f);
    }


    void OnDestroy()
    {
        RenderSettings.skybox = skyOrigin;
        RenderSettings.fog = false;
        // Resets the roll so none is left once the storm is destroyed.
        myHeli.tempestRight = 0f;
    }


    public RescueHeli myMission;
    float rollforce = 0.33f;
    public int isForceForce = 0;
    public float isForceRoll = 0f;
    public int isForceForceUP = 0;
    private HelicopterController myHeli;

    private void FixedUpdate()
    {
        // Both force and roll easing pause while the helicopter is landed or while the rescue is
        // at the ladder-climb step.
        if (myHeli.IsOnGround || myMission.Step == RescueHeli.stepManClimbLadder) { return; }

        if (isForceForce != 0)
        {
            // Same gust as the mountain mission, but the upward push is 4200 instead of 4400.
            myHeli.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(4500 * isForceForce, 4200 * isForceForceUP, 0f));
        }


        // The roll steps 0.02 per physics step toward isForceRoll and is clamped at the target.
        if (myHeli.tempestRight < isForceRoll)
        {
            myHeli.tempestRight += 0.02f;
            if (myHeli.tempestRight > isForceRoll)
            {
                myHeli.tempestRight = isForceRoll;
            }
        }
        else
        {
            myHeli.tempestRight -= 0.02f;
            if (myHeli.tempestRight < isForceRoll)
            {
                myHeli.tempestRight = isForceRoll;
            }
        }
    }

    void ForceForce()
    {

        isForceForceUP = Utils.nbRandomSens();
        isForceForce = Utils.nbRandomSens();
        isForceRoll = isForceForce * rollforce;
        Invoke("StopForce", Utils.nbRandom(2) + 2.5f);
    }

    void StopForce()
    {
        isForceForceUP = 0;
        isForceForce = 0;
        isForceRoll = 0f;
        // Calm periods here last nbRandom(2) + 1 seconds.
        Invoke("ForceForce", Utils.nbRandom(2) + 1);
    }

}
