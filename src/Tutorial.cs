/*
 * Runs a step-driven helicopter tutorial from Update. Steps 0 and 1 show intro messages and
 * advance on a click or after 8 seconds. Steps 2, 4, 6, 8 and 10 each reveal a control pad, sweep
 * a hand sprite over it and wait for matching input. Steps 3, 5, 7 and 9 show a short "Great !",
 * and step 11 shows the closing message before EndTutorial. Every transition calls ResetVariable,
 * which clears the step timer, the once flag and the input flag and hides the hand. EndTutorial
 * shows all pads again and moves the helicopter to ForceHeliPos if the first checkpoint was not
 * passed.
 */
using UnityEngine;
#pragma warning disable 0618

public class Tutorial : MonoBehaviour
{
    private Write myWrite;
    private ManageGUI myGui;
    public int Step = 0;
    GUITexture guiLeftPad;
    GUITexture guiRightPad;
    GUITexture guiCenterPad;
    public GUITexture guiHand;
    /// <summary>
    /// The hand is 0.72 of a button wide and one button high.
    /// </summary>
    float handW;
    float handH;
    CameraMove myCam;
    public bool isActive = true;
    bool checkControlOK = false;
    HelicopterController myHeli;
    float count0 = 0;
    public Transform ForceHeliPos;
    CheckMain myCheck;
    private string msg1 = "Hello new pilot, welcome to Flight simulator 2017";
    private string msg2 = "In this tutorial, you will learn how to pilot your Helicopter.";
    private string msg22 = "First touch and slide in the middle of the screen to look arround.";
    private string msg3 = "Then use the 'left control' to take off and take some altitude.";
    private string msg4 = "Use the 'horizontal left control' to strafe.";
    private string msg5 = "Then use the 'horizontal right control' to turn. Go in front of the checkpoint.";
    private string msg6 = "Finaly, use the 'vertical right control' to go forward.";
    private string msg7 = "Good job, the tutorial is now finished. Go trought all the checkpoints.";
    private string msgOK = "Great !";
    /// <summary>
    /// Pause in seconds on each "Great !" step.
    /// </summary>
    private float WAITOK = 2; //temps reaction
    /// <summary>
    /// A control step advances after 6 seconds once its input has been seen, or after 12 seconds
    /// regardless.
    /// </summary>
    private float WAITCONTROL = 6; //temps réaction
    /// <summary>
    /// True on the first frame of a step, so each step's message and pad setup run once.
    /// </summary>
    bool once = true;

    void Start()
    {
        myCheck = GetComponent<CheckMain>();
        // Resetting the shared "tutorial" counter makes TrackTuto's overlay, shown while the
        // counter is at most 1, appear again on its next two runs.
        PlayerPrefs.SetInt("tutorial", 0);
        PlayerPrefs.Save();
        // The first message is rebuilt with Config.GameName.
        msg1 = "Hello new pilot, welcome to " + Config.GameName + "!";
        myHeli = GameObject.Find("Player").GetComponent<HelicopterController>();
        myGui = (ManageGUI)GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        ResetVariable();
        //controls
        guiLeftPad = myGui.guiLeftPad;
        guiRightPad = myGui.guiRightPad;
        guiCenterPad = myGui.guiCenterPad;
        myCam = (CameraMove)Camera.main.GetComponent(typeof(CameraMove));
        // All pads start hidden, and the steps reveal them one at a time.
        guiLeftPad.gameObject.SetActive(false);
        guiRightPad.gameObject.SetActive(false);
        guiCenterPad.gameObject.SetActive(false);
        handW = myGui.size_OneBTX * 0.72f;
        handH = myGui.size_OneBTX;
        guiHand.pixelInset = new Rect(0, 0, handW, handH);
        myWrite.InstructionBegin();
    }

    void ForcePosition()
    {
        // Calls StopDecroche on the camera, as TruckMain does when giving control back, then
        // teleports the helicopter.
        myCam.StopDecroche(true);
        myHeli.transform.position = ForceHeliPos.position;
        myHeli.transform.rotation = ForceHeliPos.rotation;
    }

    void Update()
    {
        if (!isActive)
        {
            return;
        }

        // Clicks skip only steps 0 and 1; later steps ignore them.
        if (Input.GetMouseButtonDown(0))
        {
            switch (Step)
            {
                case 0:
                    Step = 1;
                    ResetVariable();
                    break;
                case 1:
                    Step = 2;
                    ResetVariable();
                    break;
            }
        }

        switch (Step)
        {
            case 0:
                // Step 0 waits 1 second before its message and advances at 8 seconds.
                count0 += Time.deltaTime;
                if (count0 > 1)
                {
                    if (once)
                    {
                        myWrite.InstructionMsg(msg1, 0, 0.3f);
                        once = false;
                    }
                    if (count0 > 8)
                    {
                        Step = 1;
                        ResetVariable();
                    }
                }
                break;
            case 1:
                if (once)
                {
                    myWrite.InstructionMsg(msg2, 0, 0.3f);
                    once = false;
                }
                count0 += Time.deltaTime;
                if (count0 > 8)
                {
                    Step = 2;
                    ResetVariable();
                }
                break;
            case 2:
                if (once)
                {
                    guiCenterPad.gameObject.SetActive(true);
                    guiHand.gameObject.SetActive(true);
                    myWrite.InstructionMsg(msg22, 0, 0.3f);
                    once = false;
                }
                count0 += Time.deltaTime;
                // The hand sways left and right by a quarter of the centre pad's width around its
                // middle; sin(count0*1.2) gives a period of about 5.2 seconds.
                guiHand.pixelInset = new Rect(myGui.guiCenterPad.pixelInset.x + myGui.guiCenterPad.pixelInset.width / 2 + Mathf.Sin(count0 * 1.2f) * myGui.guiCenterPad.pixelInset.width / 4 - handW * 0.7f, myGui.guiCenterPad.pixelInset.y, guiHand.pixelInset.width, guiHand.pixelInset.height);
                // Any nonzero camera rotation counts as having looked around.
                if (myCam.rotateView != Vector3.zero)
                {
                    checkControlOK = true;
                }
                // Parsed as (count0 > 6 and input seen) or count0 > 12.
                if ((count0 > WAITCONTROL) && checkControlOK || count0 > 2 * WAITCONTROL)
                {
                    Step = 3;
                    ResetVariable();
                    GetComponent<AudioSource>().Play();
                    guiHand.gameObject.SetActive(false);
                }
                break;
            case 3:
                if (once)
                {
                    myWrite.InstructionMsg(msgOK, 0, 0.15f);
                    once = false;
                }
                count0 += Time.deltaTime;
                if (count0 > WAITOK)
                {
                    Step = 4;
                    ResetVariable();
                }
                break;
            case 4:
                if (once)
                {
                    guiLeftPad.gameObject.SetActive(true);
                    guiHand.gameObject.SetActive(true);
                    myWrite.InstructionMsg(msg3, 0, 0.3f);
                    once = false;
                }
                count0 += Time.deltaTime;
                // The hand sweeps up and down the left pad by half its height, for altitude.
                guiHand.pixelInset = new Rect(myGui.guiLeftPad.pixelInset.x + myGui.guiLeftPad.pixelInset.width / 2 - handW * 0.5f, myGui.guiLeftPad.pixelInset.y + myGui.guiLeftPad.pixelInset.height / 2 + Mathf.Sin(count0 * 1.2f) * myGui.guiLeftPad.pixelInset.height / 2 - handH, guiHand.pixelInset.width, guiHand.pixelInset.height);
                // Any nonzero altitude force counts as having used the control.
                if (!Mathf.Approximately(myHeli.forceAltitude, 0))
                {
                    checkControlOK = true;
                }
                if ((count0 > WAITCONTROL) && checkControlOK || count0 > 2 * WAITCONTROL)
                {
                    Step = 5;
                    ResetVariable();
                    GetComponent<AudioSource>().Play();
                    guiHand.gameObject.SetActive(false);
                }
                // Zeroes the strafe force every frame of the altitude step.
                myHeli.SetForceStrafe(0);
                break;
            case 5:
                if (once)
                {
                    myWrite.InstructionMsg(msgOK, 0, 0.15f);
                    once = false;
                }
                count0 += Time.deltaTime;
                if (count0 > WAITOK)
                {
                    Step = 6;
                    ResetVariable();
                }
                break;
            case 6:
                if (once)
                {
                    guiHand.gameObject.SetActive(true);
                    myWrite.InstructionMsg(msg4, 0, 0.3f);
                    once = false;
                }
                count0 += Time.deltaTime;
                // The hand sweeps side to side across the left pad, for strafing.
                guiHand.pixelInset = new Rect(myGui.guiLeftPad.pixelInset.x + myGui.guiLeftPad.pixelInset.width / 2 + Mathf.Sin(count0 * 1.2f) * myGui.guiLeftPad.pixelInset.width / 2 - handH * 0.5f, myGui.guiLeftPad.pixelInset.y + myGui.guiLeftPad.pixelInset.height / 2 - handH, guiHand.pixelInset.width, guiHand.pixelInset.height);
                if (!Mathf.Approximately(myHeli.forceStrafe, 0))
                {
                    checkControlOK = true;
                }
                if ((count0 > WAITCONTROL) && checkControlOK || count0 > 2 * WAITCONTROL)
                {
                    Step = 7;
                    ResetVariable();
                    GetComponent<AudioSource>().Play();
                    guiHand.gameObject.SetActive(false);
                }
                break;
            case 7:
                if (once)
                {
                    myWrite.InstructionMsg(msgOK, 0, 0.15f);
                    once = false;
                }
                count0 += Time.deltaTime;
                if (count0 > WAITOK)
                {
                    Step = 8;
                    ResetVariable();
                }
                break;
            case 8:
                if (once)
                {
                    guiRightPad.gameObject.SetActive(true);
                    guiHand.gameObject.SetActive(true);
                    myWrite.InstructionMsg(msg5, 0, 0.3f);
                    once = false;
                }
                count0 += Time.deltaTime;
                // The hand sweeps side to side across the right pad, for turning.
                guiHand.pixelInset = new Rect(myGui.guiRightPad.pixelInset.x + myGui.guiRightPad.pixelInset.width / 2 + Mathf.Sin(count0 * 1.2f) * myGui.guiRightPad.pixelInset.width / 2 - handH * 0.5f, myGui.guiRightPad.pixelInset.y + myGui.guiRightPad.pixelInset.height / 2 - handH, guiHand.pixelInset.width, guiHand.pixelInset.height);
                if (!Mathf.Approximately(myHeli.forceRight, 0))
                {
                    checkControlOK = true;
                }
                if ((count0 > WAITCONTROL) && checkControlOK || count0 > 2 * WAITCONTROL)
                {
                    Step = 9;
                    ResetVariable();
                    GetComponent<AudioSource>().Play();
                    guiHand.gameObject.SetActive(false);
                }
                // Zeroes the forward force every frame of the turning step.
                myHeli.SetForceForward(0);
                break;
            case 9:
                if (once)
                {
                    myWrite.InstructionMsg(msgOK, 0, 0.15f);
                    once = false;
                }
                count0 += Time.deltaTime;
                if (count0 > WAITOK)
                {
                    Step = 10;
                    ResetVariable();
                }
                break;
            case 10:
                if (once)
                {
                    guiHand.gameObject.SetActive(true);
                    myWrite.InstructionMsg(msg6, 0, 0.3f);
                    once = false;
                }
                count0 += Time.deltaTime;
                // The hand sweeps up and down the right pad, for forward motion.
                guiHand.pixelInset = new Rect(myGui.guiRightPad.pixelInset.x + myGui.guiRightPad.pixelInset.width / 2 - handW * 0.5f, myGui.guiRightPad.pixelInset.y + myGui.guiRightPad.pixelInset.height / 2 + Mathf.Sin(count0 * 1.2f) * myGui.guiRightPad.pixelInset.height / 2 - handH, guiHand.pixelInset.width, guiHand.pixelInset.height);
                if (!Mathf.Approximately(myHeli.SpeedForward, 0))
                {
                    checkControlOK = true;
                }
                if ((count0 > WAITCONTROL) && checkControlOK || count0 > 2 * WAITCONTROL)
                {
                    Step = 11;
                    ResetVariable();
                    GetComponent<AudioSource>().Play();
                    guiHand.gameObject.SetActive(false);
                }
                break;
            case 11:
                if (once)
                {
                    myWrite.InstructionMsg(msg7, 0, 0.15f);
                    once = false;
                }
                count0 += Time.deltaTime;
                // After 6 seconds the tutorial ends. Step 12 matches no case, and isActive is
                // false from then on.
                if (count0 > WAITCONTROL)
                {
                    Step = 12;
                    ResetVariable();
                    EndTutorial();
                }
                break;
        }
    }

    void EndTutorial()
    {
        myWrite.InstructionEnd();
        isActive = false;
        guiLeftPad.gameObject.SetActive(true);
        guiCenterPad.gameObject.SetActive(true);
        guiRightPad.gameObject.SetActive(true);
        // passFirstCheck comes from the CheckMain component on this object.
        if (!myCheck.passFirstCheck)
        {
            ForcePosition();
        }
    }

    void ResetVariable()
    {
        count0 = 0;
        // Each step's once block shows the hand again where needed.
        guiHand.gameObject.SetActive(false);
        once = true;
        checkControlOK = false;
    }
}
