/*
 * Runs the garage scene, covering car choice, unlock state and an orbiting camera. Awake sets up
 * the UI and stores the first-launch time. Start shows the saved car and a coroutine loads the
 * rest hidden. Update handles the colour-pick circle, drag rotation, the scale swap between cars,
 * the unlock countdown and the rear wheel spin. LateUpdate places the camera for StepView, easing
 * from the pose SelectCustumView captured. updateCarInfo is the shared refresh after a car change
 * or purchase: it recomputes the lock state, saves an unlocked car and reapplies the tire, body
 * texture and cube map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
public class CamGarage : MonoBehaviour {
    /// <summary>
    /// 0 when idle, 1 while swapping after PreviousCar, 2 after NextCar; both selection methods
    /// return early unless it is 0.
    /// </summary>
    private int carStep;
    /// <summary>
    /// Swap progress, raised by Speed per second: the incoming car grows while this goes from 0.5
    /// to 1.5 and the outgoing one shrinks from 0 to 1, so at Speed 10 a swap takes about 0.15 s.
    /// </summary>
    private float carCountScale;
	public List<GameObject> allCars; 
	/// <summary>
	/// Zero-based index into allCars and allPoints; Config.CAR and the "car" pref hold it plus one.
	/// </summary>
	public int currentCar;
    public GameObject notEnoughPanel;

    public GameObject gameobjectLock;
	public GameObject gameobjectLockTime;
	public GUITexture guiColorPick;
	public Texture2D txtColorPick;
	public ProgressBar.ProgressBarBehaviour progressAcc;
	public ProgressBar.ProgressBarBehaviour progressSpeed;
	public ProgressBar.ProgressBarBehaviour progressHand;
    public Text txtStarU;

	public Text txtTimeUnlock;
	public Text CoinsUI;
	public List<Image> allPoints;
	public Sprite pointOn;
	public Sprite pointOff;

	private float Speed = 10;
	float distance;
	Transform thisTransform;
	/// <summary>
	/// Orbit Euler angles: x is pitch, clamped in RotateView, and y is yaw, changed by drags and
	/// the auto-turn.
	/// </summary>
	Vector3 rotateView = new Vector3(0, 45, 0);
	/// <summary>
	/// Car-view angles saved on entering paint view and restored when car view is selected again.
	/// </summary>
	Vector3 lastrotateView;
	Vector3 normalCam;
	Quaternion currentRotation;
	/// <summary>
	/// Unit vector pointing back and up from Target; rotating it by rotateView and scaling by
	/// distance gives the orbit position.
	/// </summary>
	Vector3 backwardUp;
	float DistanceDefault = 5.6f;
	int AngleDefault = 15;
	/// <summary>
	/// Pitch range used in car view; other views allow pitch up to 40.
	/// </summary>
	Vector2 minAngle = new Vector2(-10, 15);
	float previousX;
	float previousY;
	/// <summary>
	/// Degrees of rotation per pixel of drag; vertical drags use half of it.
	/// </summary>
	float TOUCH_SCALE_FACTOR = 0.1f;
	Vector3 Target = new Vector3(0,0.5f,0);
	float demiTourOldY;
	float demiTourOldX;
	/// <summary>
	/// True while no drag is held, which lets LateUpdate auto-rotate the car view.
	/// </summary>
	bool isRetourAngleNormal = true;
	bool leftClick = false;
	/// <summary>
	/// Sign of the last horizontal drag, reused as the auto-rotation direction.
	/// </summary>
	int lastSens = 1;




	public AudioSource audioClic;

	/// <summary>
	/// Seconds from a fixed epoch to the first launch, kept under "secfirstlaunch" and used as the
	/// start of time-based unlocks.
	/// </summary>
	double TimeFirstLaunch;
	double TimeNow;
	/// <summary>
	/// Seconds until the shown time-locked car unlocks, counted down by Update.
	/// </summary>
	double TimeLeft;
	bool CalculUnlockTime = false;
	/// <summary>
	/// Collects frame time so TimeLeft drops in whole seconds.
	/// </summary>
	float tmpCountSec;
	Texture2D loadedTexture;	// the car texture last read from disk, freed when another is read

	public Material[] MatTransparent;

	/// <summary>
	/// Circle sizes in pixels, from screen width: at 1080 wide the small circle is 108, the big one
	/// 270 with a 135 radius, and the padding 21.6.
	/// </summary>
	private float sizeColorPick;
	private float sizeColorPickBig;
	private float sizeColorPickBigDIV2;
	private float paddingColorPick;

	//customization
	[Header("Customization")]
	public Transform CustumView_Tire;
	public Transform CustumView_TireLook;
	public Transform CustumView_Smoke;
	public Transform CustumView_SmokeLook;
	public Transform CustumView_Buy;
	public Transform CustumView_BuyLook;
	public GameObject CanvasCAR;
	public GameObject CanvasTIRE;
	public GameObject CanvasSMOKE;
	public GameObject CanvasBUY;
	public GameObject CanvasPAINT;
	public int StepView = 0;
	public AudioSource audioViewMove;
	public AudioSource audioSkidmark;
	public Button viewMoveCarBT;
	public Button viewMoveTireBT;
	public Button viewMoveSmokeBT;
	public Button viewMoveBuyBT;
    public Button viewMovePaintBT;
    public ParticleSystem[] SmokeParticles;

	Vector3 viewStartPos;
	Quaternion viewStartRot;
	/// <summary>
	/// Eased camera-move progress: the weight (1 - cos)/2 goes from 0 to 1 with a slow start and
	/// end; starting at PI means no move at launch.
	/// </summary>
	float countViewMove = Mathf.PI; //lerp 0-PI
	float SpeedCamMove = 4;

	/// <summary>
	/// Added to speedRotateTire each frame: positive in smoke view so the wheels spin up, negative
	/// otherwise so they wind down.
	/// </summary>
	public float accRotateTire;
	/// <summary>
	/// Degrees per frame the rear wheels turn, capped at 30; the spin code in Update only runs
	/// while this is above zero.
	/// </summary>
	public float speedRotateTire;

	public GameObject FPS;

	public AudioSource audioIAP;
    public PaintMenu myPainter;

	private bool colorPickActive = false;
	/// <summary>
	/// Sets the initial UI to car view with smoke off, records the first-launch time if none is
	/// saved, and computes the default orbit and the colour-circle layout.
	/// </summary>
	void Awake(){
		FPS.SetActive (Config.DEBUG);
		thisTransform = transform;

		CanvasCAR.SetActive (true);
		CanvasTIRE.SetActive (false);
		CanvasSMOKE.SetActive (false);
		CanvasBUY.SetActive (false);
        CanvasPAINT.SetActive(false);

		ActiveSmokeColor (false);

		audioClic = GameObject.Find("ClicButton").GetComponent<AudioSource>();


		string secfirstlaunch = PlayerPrefs.GetString("secfirstlaunch","0");
		// saved in the invariant form; an older save in the device's own format reads as before
		if (!double.TryParse(secfirstlaunch, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out TimeFirstLaunch))
			TimeFirstLaunch = double.Parse(secfirstlaunch);
		// Zero means nothing was saved, so the current time is written once and later launches
		// keep counting from it.
		if (TimeFirstLaunch == 0) {
			TimeFirstLaunch = (System.DateTime.UtcNow - new System.DateTime(2010, 1, 1)).TotalSeconds;
			PlayerPrefs.SetString("secfirstlaunch", TimeFirstLaunch.ToString(System.Globalization.CultureInfo.InvariantCulture));
			PlayerPrefs.Save ();
		}

		rotateView.y = 205;
		lastrotateView = rotateView;
		distance = DistanceDefault;
		// With AngleDefault 15 this is about (0, 0.251, -0.968), so normalCam starts near (0,
		// 1.90, -5.42) at distance 5.6.
		backwardUp = new Vector3(0,Mathf.Sin(AngleDefault * Mathf.Deg2Rad),-1);
		backwardUp.Normalize();
		normalCam = Target + backwardUp * distance;

		sizeColorPick = Screen.width * 0.1f;
		sizeColorPickBig = sizeColorPick*2.5f;
		sizeColorPickBigDIV2 = sizeColorPickBig/2;
		paddingColorPick = sizeColorPick * 0.2f;

		// The small circle sits in the top-right corner, inset by the padding.
		guiColorPick.pixelInset = new Rect(Screen.width -  sizeColorPick - paddingColorPick, Screen.height -sizeColorPick - paddingColorPick, sizeColorPick,sizeColorPick);

		gameobjectLockTime.SetActive(false);
        myPainter.myTexturePainter.gameObject.SetActive(false);
	}

	void Start(){


		foreach(Material mat in MatTransparent){

		}
        if (!Config.muteAll) {
            AudioListener.pause = false;
        }

		RefreshCoinUI ();
        // Config.CAR is one-based, so car 1 maps to index 0.
        currentCar = Config.CAR - 1;


        // The saved car is loaded from Resources at once so updateCarInfo can read its CarInfo;
        // the others come later from the coroutine.
        if (allCars[currentCar] == null){
            GameObject newcarobj = (GameObject)Instantiate(Resources.Load("carModel/Car" + (currentCar+1)));
            allCars[currentCar] = newcarobj;
            allPoints[currentCar].sprite = pointOn;
        }

        updateCarInfo();



		StartCoroutine("InstantiateOverTime");
	}

	/// <summary>
	/// Waits one frame, then loads each empty slot among indices 0 to 9 from Resources and hides
	/// it, so allCars needs at least ten slots.
	/// </summary>
	IEnumerator InstantiateOverTime() {
        yield return null;
		// Instantiate all cars
		for(int i=0;i<10;i++){
			if(allCars[i] == null){
				GameObject newcarobj  = (GameObject)Instantiate(Resources.Load("carModel/Car" + (i+1)));
				allCars[i] = newcarobj;
				newcarobj.SetActive(false);
			}
		}
	}



	/// <summary>
	/// Resumes the music at Config.AudioTime, which clickBack stores before leaving the scene.
	/// </summary>
	void OnEnable() {
		GetComponent<AudioSource>().time = Config.AudioTime;
        if (!GetComponent<AudioSource>().isPlaying && !Config.muteMusic) {
            GetComponent<AudioSource>().Play();
        }
	}

    /// <summary>
    /// On resume, pauses global audio again if everything is muted.
    /// </summary>
    void OnApplicationPause (bool isPause) {
        if (!isPause && Config.muteAll) {
            AudioListener.pause = true;
        }
    }
	/// <summary>
	/// Runs the per-frame input and animation; the camera itself is placed afterwards in
	/// LateUpdate.
	/// </summary>
	void Update () {

		// A press inside the small circle enlarges it and starts picking until release; while
		// picking, the drag code below is skipped.
		if(Input.GetMouseButtonDown(0) && guiColorPick.gameObject.activeSelf && guiColorPick.pixelInset.Contains(Input.mousePosition)){

			colorPickActive = true;
			guiColorPick.pixelInset = new Rect(Screen.width -  sizeColorPickBig - paddingColorPick, Screen.height -sizeColorPickBig - paddingColorPick, sizeColorPickBig, sizeColorPickBig);
		}else if(colorPickActive && Input.GetMouseButtonUp(0)){
			colorPickActive = false;
			guiColorPick.pixelInset = new Rect(Screen.width -  sizeColorPick - paddingColorPick, Screen.height -sizeColorPick - paddingColorPick, sizeColorPick,sizeColorPick);
		}else if(colorPickActive){
			Vector2 vectorcolorPickActive;
			// Pointer offset from the centre of the enlarged circle.
			vectorcolorPickActive = new Vector2 (Input.mousePosition.x - guiColorPick.pixelInset.x - sizeColorPickBigDIV2 , Input.mousePosition.y - guiColorPick.pixelInset.y - sizeColorPickBigDIV2);
			if (vectorcolorPickActive.sqrMagnitude > sizeColorPickBigDIV2*sizeColorPickBigDIV2) {	//normal point is not fading out the color
				// Points outside the disc are pulled in to 98% of the radius.
				vectorcolorPickActive = vectorcolorPickActive.normalized * sizeColorPickBigDIV2 * 0.98f;
			}
			vectorcolorPickActive.x /= sizeColorPickBigDIV2;						
			vectorcolorPickActive.y /= sizeColorPickBigDIV2;						
			vectorcolorPickActive.x = (vectorcolorPickActive.x + 1) / 2f; // make the picked color in edge go pure color
			vectorcolorPickActive.y = (vectorcolorPickActive.y + 1) / 2f; //	 [-1,1] - > [0,1]

            // Maps the point onto a 280 scale of txtColorPick: the centre (0.5, 0.5) reads pixel
            // (140, 140).
            SetColorCar(txtColorPick.GetPixel(Mathf.RoundToInt(vectorcolorPickActive.x * 280),Mathf.RoundToInt(vectorcolorPickActive.y * 280)));
            
		}else{ //camera rotate
            // Starts a drag only when no UI element is selected and the view is car (0) or paint
            // (4).
            if(Input.GetMouseButtonDown(0) && !EventSystem.current.currentSelectedGameObject && (StepView == 0 || StepView == 4)){ //only for carview and Paintview step
					demiTourOldX = Input.mousePosition.x;
					demiTourOldY = Input.mousePosition.y;
					previousX = demiTourOldX;
					previousY = demiTourOldY;
					leftClick = true;
					isRetourAngleNormal = false;
			}else if(Input.GetMouseButtonUp(0)){
				leftClick = false;
				isRetourAngleNormal = true;
			}
		}

		if(leftClick){
            if((StepView == 4 && !myPainter.myTexturePainter.isPainting) || StepView == 0){
                float xDiff = Input.mousePosition.x - previousX;
                float yDiff = Input.mousePosition.y - previousY;
                // previousY of zero counts as no earlier sample, so no rotation is applied.
                if(previousY != 0)
                    RotateView(
                        -yDiff * TOUCH_SCALE_FACTOR * 0.5f,
                        xDiff * TOUCH_SCALE_FACTOR);
                previousX = Input.mousePosition.x;
                previousY = Input.mousePosition.y;
            }
		}





        //Lerp mesh 
		if(carStep == 1){
			// Step 1 follows PreviousCar, so the outgoing car is at currentCar+1; at carCountScale
			// 0.8 the incoming scale is 0.3 and the outgoing 0.2.
			carCountScale += Time.deltaTime * Speed;
			if(carCountScale > 1.5f){
				carStep = 0;
				allCars[currentCar].transform.localScale = Vector3.one;
				// Once the swap ends, the old car is hidden and the new one set to full size.
				allCars[currentCar+1].SetActive(false);

			}else{
				allCars[currentCar].transform.localScale = new Vector3(Mathf.Clamp01(carCountScale-0.5f),Mathf.Clamp01(carCountScale-0.5f),Mathf.Clamp01(carCountScale-0.5f));
				allCars[currentCar+1].transform.localScale = new Vector3(Mathf.Clamp01(1-carCountScale),Mathf.Clamp01(1-carCountScale),Mathf.Clamp01(1-carCountScale));


			}
		}else if(carStep == 2){
			// Mirror of step 1 for NextCar, where the outgoing car is at currentCar-1.
			carCountScale += Time.deltaTime * Speed;
			if(carCountScale > 1.5f){
				carStep = 0;
				allCars[currentCar].transform.localScale = Vector3.one;
				allCars[currentCar-1].SetActive(false);

			}else{
				allCars[currentCar].transform.localScale = new Vector3(Mathf.Clamp01(carCountScale-0.5f),Mathf.Clamp01(carCountScale-0.5f),Mathf.Clamp01(carCountScale-0.5f));
				allCars[currentCar-1].transform.localScale = new Vector3(Mathf.Clamp01(1-carCountScale),Mathf.Clamp01(1-carCountScale),Mathf.Clamp01(1-carCountScale));


			}
		}



		//calcul unlocking time
		if(CalculUnlockTime){
			tmpCountSec += Time.deltaTime;
			if(tmpCountSec >=1f){
				tmpCountSec -= 1f;
				TimeLeft -=1f;
				// At zero, updateCarInfo runs again; the elapsed time then exceeds the limit, so
				// the car becomes unlocked.
				if(TimeLeft <= 0)
					updateCarInfo();
			}
			System.TimeSpan timeu = System.TimeSpan.FromSeconds(TimeLeft);
			// Hours are not wrapped at 24: 90061 seconds shows as "25h 01m 01s".
			txtTimeUnlock.text = string.Format("{0}h {1:D2}m {2:D2}s", (int)timeu.TotalHours, (int)timeu.Minutes, (int)timeu.Seconds);
		}



		if(speedRotateTire > 0f){
			speedRotateTire += accRotateTire * Time.deltaTime * 10f;
			if(speedRotateTire > 30f){
				speedRotateTire = 30f;
			}
			if(speedRotateTire < 0f){
				speedRotateTire =0f;
				audioSkidmark.Stop();
			}
			// Silent below a speed of 12, rising to 0.6 at the cap of 30.
			audioSkidmark.volume = Mathf.Clamp01(speedRotateTire/30f -0.4f);

			CarInfo infoCar = allCars[currentCar].GetComponent<CarInfo>();
			// Only wheels 2 and 3 turn.
			infoCar.wheels[2].Rotate(speedRotateTire,0,0);
			infoCar.wheels[3].Rotate(speedRotateTire,0,0);
		}



	}

	/// <summary>
	/// Steps one car left and starts the scale swap; it does nothing while a swap runs, and index 0
	/// stays at 0.
	/// </summary>
	public void PreviousCar(){

		audioClic.Play();
		if(carStep != 0 ){
			return;
		}
			
		currentCar -=1;
		if(currentCar < 0){
			currentCar = 0;
		}else{
			if(allCars[currentCar] != null){
				carStep = 1;
				carCountScale = 0;
				allCars[currentCar].SetActive(true);
				allCars[currentCar].transform.localScale = Vector3.zero;

				allPoints[currentCar].sprite = pointOn;
				allPoints[currentCar+1].sprite = pointOff;

				updateCarInfo();
			}
		}
	}

	/// <summary>
	/// Steps one car right, mirroring PreviousCar, with the index capped at the last slot.
	/// </summary>
	public void NextCar(){
		audioClic.Play();
		if(carStep != 0 ){
			return;
		}

		currentCar +=1;
		if(currentCar >= allCars.Count){
			currentCar = allCars.Count-1;
		}else{
			if(allCars[currentCar] != null){
				carStep = 2;
				carCountScale = 0;
				allCars[currentCar].SetActive(true);
				allCars[currentCar].transform.localScale = Vector3.zero;

				allPoints[currentCar].sprite = pointOn;
				allPoints[currentCar-1].sprite = pointOff;




				updateCarInfo();
			}
		}
	}

	/// <summary>
	/// Refreshes the panel for the current car: stats, price, colour circle and lock state; an
	/// unlocked car becomes the saved Config.CAR, and the tire and body texture are applied again.
	/// </summary>
	void updateCarInfo(){


		// Cancels pending Invoke calls on this behaviour before the lock state is rebuilt.
		CancelInvoke();
		CalculUnlockTime = false;
		gameobjectLock.SetActive(false);
		gameobjectLockTime.SetActive(false);

		CarInfo infoCar  = allCars[currentCar].GetComponent<CarInfo>();

		if(infoCar.canColor){
			guiColorPick.gameObject.SetActive(true);
		}else{
			guiColorPick.gameObject.SetActive(false);
		}


		progressAcc.Value = infoCar.Acc100;
		progressSpeed.Value = infoCar.Speed100;
		progressHand.Value = infoCar.Hand100;

		txtStarU.text = Utils.FormatSpaceNumber( infoCar.StarToUnlock);

        // Set to 1 by retourPurchaseOK once the car is bought.
        int iapUnlock = PlayerPrefs.GetInt("iap-"+ infoCar.ID,0);
		if(infoCar.TimeToUnlock){
			TimeNow = (System.DateTime.UtcNow - new System.DateTime(2010, 1, 1)).TotalSeconds;
			// At this point TimeLeft holds seconds elapsed since the first launch.
			TimeLeft = TimeNow - TimeFirstLaunch;

			// With TimeToUnlockDay 2 the limit is 172800 s; after 100000 s elapsed the else branch
			// leaves 72800 s to count down.
			if(TimeLeft > infoCar.TimeToUnlockDay * 3600*24){ //forget the change of time VARIATON
				// The view buttons are enabled only for an unlocked car.
				CustumViewDisableBT(true);
				Config.CAR = currentCar + 1;
				PlayerPrefs.SetInt("car",Config.CAR);
				PlayerPrefs.Save();
			}else{
				CustumViewDisableBT (false);

				TimeLeft = (infoCar.TimeToUnlockDay * 3600*24) - TimeLeft;
				CalculUnlockTime = true;
				tmpCountSec = 0;
				delayLockTimeTrue();
			}
		}else if(infoCar.StarToUnlock == 0 || iapUnlock == 1 ){
			CustumViewDisableBT(true);
			Config.CAR = currentCar + 1;
			PlayerPrefs.SetInt("car",Config.CAR);
			PlayerPrefs.Save();
		}else{
			// Otherwise the car needs coins, so the lock panel is shown.
			CustumViewDisableBT (false);
			delayLockTrue();
		}
		// Tire and Color
		ChangeTire (Config.TIRE);
		//ActiveColorChange
		SetMainTexture ();

	}




	void delayLockTrue(){
		gameobjectLock.SetActive(true);

	}

	void delayLockTimeTrue(){
		gameobjectLockTime.SetActive(true);

	}










	/// <summary>
	/// Places the camera after Update has changed rotateView; a view switch eases from
	/// viewStartPos/viewStartRot using countViewMove.
	/// </summary>
	void LateUpdate () {
		switch (StepView) {
		case 0: //CarView
			// Past this threshold countViewMove snaps to PI, ending the move before the orbit
			// takes over.
			if (countViewMove < 2.984513f) {
				distance = DistanceDefault;
				countViewMove += Time.deltaTime * SpeedCamMove;
				if(countViewMove >=2.984513f ){
					countViewMove = Mathf.PI;
				}

				// At countViewMove PI/2 the weight is 0.5, halfway between the start pose and the
				// orbit pose.
				thisTransform.position = Vector3.Slerp(viewStartPos, normalCam, (-Mathf.Cos (countViewMove) + 1) / 2f);
				Quaternion q = Quaternion.LookRotation(Target - normalCam);
				thisTransform.rotation = Quaternion.Lerp(viewStartRot, q, (-Mathf.Cos (countViewMove) + 1) / 2f);

			}else{
                if (isRetourAngleNormal) {
                    // Auto-turns 10 degrees per second in the last drag direction.
                    rotateView.y += Time.deltaTime * 10 * lastSens;// auto rotate if no rotate
                }

				currentRotation = Quaternion.Euler(rotateView.x, rotateView.y, rotateView.z);			
				normalCam = Target + currentRotation * backwardUp  * distance;
				thisTransform.position = normalCam;

				thisTransform.LookAt(Target);
			}

			break;
		case 1: //Tire
			if (countViewMove < Mathf.PI) {
				countViewMove += Time.deltaTime * SpeedCamMove;
				if(countViewMove >= Mathf.PI){
					countViewMove = Mathf.PI;
					// Arrival re-enables the view buttons.
					CustumViewDisableBT(true);
				}

				thisTransform.position = Vector3.Slerp(viewStartPos, CustumView_Tire.position, (-Mathf.Cos (countViewMove) + 1) / 2f);
				Quaternion q = Quaternion.LookRotation(CustumView_TireLook.position - CustumView_Tire.position);
				thisTransform.rotation = Quaternion.Lerp(viewStartRot, q, (-Mathf.Cos (countViewMove) + 1) / 2f);
			}
			break;
		case 2: //Smoke
			if (countViewMove < Mathf.PI) {
				countViewMove += Time.deltaTime * SpeedCamMove;
				if(countViewMove >= Mathf.PI){
					countViewMove = Mathf.PI;
					CustumViewDisableBT(true);
				}

				thisTransform.position = Vector3.Slerp(viewStartPos, CustumView_Smoke.position, (-Mathf.Cos (countViewMove) + 1) / 2f);
				Quaternion q = Quaternion.LookRotation(CustumView_SmokeLook.position - CustumView_Smoke.position);
				thisTransform.rotation = Quaternion.Lerp(viewStartRot, q, (-Mathf.Cos (countViewMove) + 1) / 2f);
			}
			break;
		case 3: //BUY
			if (countViewMove < Mathf.PI) {
				countViewMove += Time.deltaTime * SpeedCamMove;
				if(countViewMove >= Mathf.PI){
					countViewMove = Mathf.PI;
					// The buy view re-enables only the car button.
					viewMoveCarBT.interactable = true;
				}

				thisTransform.position = Vector3.Slerp(viewStartPos, CustumView_Buy.position, (-Mathf.Cos (countViewMove) + 1) / 2f);
				Quaternion q = Quaternion.LookRotation(CustumView_BuyLook.position - CustumView_Buy.position);
				thisTransform.rotation = Quaternion.Lerp(viewStartRot, q, (-Mathf.Cos (countViewMove) + 1) / 2f);
			}
			break;
        case 4: //Paint
            // The paint move recomputes its target each frame, so it follows rotateView during the
            // ease.
            if (countViewMove < 2.984513f) {
                countViewMove += Time.deltaTime * SpeedCamMove;
                if(countViewMove >=2.984513f ){
                    countViewMove = Mathf.PI;
                }
                currentRotation = Quaternion.Euler(rotateView.x, rotateView.y, rotateView.z);			
                normalCam = Target + currentRotation * backwardUp  * distance;

                thisTransform.position = Vector3.Slerp(viewStartPos, normalCam, (-Mathf.Cos (countViewMove) + 1) / 2f);
                thisTransform.LookAt(Target);
            }else{
                currentRotation = Quaternion.Euler(rotateView.x, rotateView.y, rotateView.z);			
                normalCam = Target + currentRotation * backwardUp  * distance;
                thisTransform.position = normalCam;

                thisTransform.LookAt(Target);
            }
            break;

		}
	}

	/// <summary>
	/// Adds the drag deltas to the orbit angles, remembers the yaw direction and clamps pitch for
	/// the current view.
	/// </summary>
	void RotateView (float x, float y){
		if(y > 0){
			lastSens = 1; // 1 for rotation right, -1 for left
		}else if(y < 0){
			lastSens = -1;
		}
		rotateView += new Vector3(x,y,0);
		if(StepView == 0 ){
			// Car view keeps pitch between -10 and 15 so the camera stays above the ground.
			rotateView.x = Mathf.Clamp(rotateView.x, minAngle.x , minAngle.y);//camera dont fall off
		}else	{
			rotateView.x = Mathf.Clamp(rotateView.x, minAngle.x , 40);
		}

	}

	/// <summary>
	/// In car view, saves the music position, sets pref "D" and loads the Menu scene; in any other
	/// view, returns to car view.
	/// </summary>
	public void clickBack(){
		if (StepView == 0) {
            if (GetComponent<AudioSource>().isPlaying) {
                Config.AudioTime = GetComponent<AudioSource>().time;
            }
			GetComponent<AudioSource>().Stop ();
			PlayerPrefs.SetInt("D",1);
            SceneManager.LoadScene("Menu");
		} else {
			SelectCustumView (0);
		}
	}

	public void Unlockcar(){
		// Only assigns a callback; the unlock runs when MFADManager invokes ShowVideo.
		MFADManager.ShowVideo = () => {

			// do some thing after video
			audioClic.Play();
			CarInfo infoCar = allCars[currentCar].GetComponent<CarInfo>();
			RefreshCoinUI ();

			retourPurchaseOK(infoCar.ID);
			PlayerPrefs.Save();
			Config.myToast.showToast("车辆已解锁!");
		};
	}

	/// <summary>
	/// Pays StarToUnlock from Config.COINS, saves the balance and unlocks the car; with too few
	/// coins it opens notEnoughPanel and calls ShowOPPO instead.
	/// </summary>
	public void clickUnlockCar(){
		audioClic.Play();
		CarInfo infoCar = allCars[currentCar].GetComponent<CarInfo>();
        if(Config.COINS >= infoCar.StarToUnlock) {
            Config.COINS -= infoCar.StarToUnlock;
            RefreshCoinUI();
            retourPurchaseOK(infoCar.ID);
            PlayerPrefs.SetInt("coins", Config.COINS);
            PlayerPrefs.Save();
			Config.myToast.showToast("车辆已解锁!");
        }
        else {
			notEnoughPanel.SetActive(true);
			Debug.Log("AD");
			MFADManager.ShowOPPO ();
            Config.myToast.showToast("你没有足够的金币!");
        }
	}

	public void clickUpdateGame(){
		audioClic.Play();
        Application.OpenURL("market://details?id=" + Config.BundleID);
	}


    public void RefreshCoinUI() {
        CoinsUI.text = Utils.FormatSpaceNumber(Config.COINS);
    }

    public void VideoAD() {

		Debug.Log ("VideoAD");
		// Assigns the coin reward as the ShowVideo callback; nothing is granted until it runs.
		MFADManager.ShowVideo = () => {

			CoinVideo_CallBack();
			// do some thing after video
		};
    }

	public void CoinVideo_CallBack() {//+2000 coin

        // The new balance is saved to the "coins" pref right after.
        Config.COINS += 2000; // Video coin reward
        RefreshCoinUI();

		PlayerPrefs.SetInt("coins", Config.COINS);
        PlayerPrefs.Save();
		Config.myToast.showToast("你获得了2000金币");
    }

	public void ShowAD() {//show at Garage page

		Debug.Log ("AD");

		MFADManager.ShowOPPO();
	}
	public void RetourIAP(){
		RefreshCoinUI();
		audioIAP.Play();
		SelectCustumView (0);
	}

	/// <summary>
	/// Marks the car bought under "iap-" plus sku and selects it; callers pass the car's
	/// CarInfo.ID, so updateCarInfo then takes its unlocked branch.
	/// </summary>
	public void retourPurchaseOK(string sku){
		Config.CAR = currentCar + 1;
		PlayerPrefs.SetInt("car",Config.CAR);
		PlayerPrefs.SetInt("iap-"+sku,1);
		PlayerPrefs.Save();
		updateCarInfo ();
	}

	public void SetColorCar(Color color){
	}
	//customization
	public void CustumCarBT(){
		MFADManager.ShowOPPO ();
		SelectCustumView (0);
	}
	public void CustumTireBT(){
		SelectCustumView (1);
	}
	public void CustumSmokeBT(){
		SelectCustumView (2);
	}
	public void CustumBuyBT(){
		SelectCustumView (3);
	}
	public void CustumPaintBT(){
		SelectCustumView (4);
	}
    // Step = 0- Car ; 1-Tire ; 2-Smoke ; 3-Buy (IAP) 4-Paint(Paint custom) 
	public void SelectCustumView(int step){
		if(step == StepView){
			return;
		}

		audioClic.Play();
		audioViewMove.Play();
		StepView = step;


		CanvasCAR.SetActive(false);
		CanvasTIRE.SetActive(false);
		CanvasSMOKE.SetActive(false);
		CanvasBUY.SetActive(false);
        CanvasPAINT.SetActive(false);
		guiColorPick.gameObject.SetActive(false);

		countViewMove = 0;
		viewStartPos = thisTransform.position;
		viewStartRot = thisTransform.rotation;

		// Buttons stay disabled during the move; LateUpdate enables them again on arrival for
		// views 1 to 3, and updateCarInfo sets them for view 0.
		CustumViewDisableBT (false);

		ActiveSmokeColor (false);
		ChangeSmokeColor (Config.COLORSMOKE);
		ChangeTire (Config.TIRE);

		if (StepView == 0) {
			distance = DistanceDefault;
			// Restores the angles saved on entering paint view, so the car view resumes where it
			// was left.
			rotateView = lastrotateView;
			currentRotation = Quaternion.Euler(rotateView.x, rotateView.y, rotateView.z);			
			normalCam = Target + currentRotation * backwardUp  * distance;
			CanvasCAR.SetActive(true);
			guiColorPick.gameObject.SetActive(true);
			updateCarInfo ();
		} else if (StepView == 1) {

			CanvasTIRE.SetActive(true);
		} else if (StepView == 2) {

			CanvasSMOKE.SetActive(true);
			ActiveSmokeColor (true);
			CarInfo infoCar = allCars[currentCar].GetComponent<CarInfo>();
			// Smoke emitters sit 0.2 units behind the rear wheels.
			SmokeParticles [0].transform.position = infoCar.wheels [2].position + Vector3.back * 0.2f;;
			SmokeParticles [1].transform.position = infoCar.wheels [3].position + Vector3.back * 0.2f;;

		} else if (StepView == 3) {
			CanvasBUY.SetActive(true);
		}else if(StepView == 4){
			// Saves the car-view angles, then uses a fixed angle and a closer distance for
			// painting.
			lastrotateView = rotateView;
			rotateView = new Vector3(5,-140,0);
			distance = 4.8f;
			CanvasPAINT.SetActive(true);
            myPainter.BeginPaint();
		}
	}

	private void CustumViewDisableBT(bool yes){
		viewMoveCarBT.interactable =  yes;
		viewMoveTireBT.interactable =  yes;
		viewMoveSmokeBT.interactable =  yes;
        viewMovePaintBT.interactable =  yes;
	}

	/// <summary>
	/// On, it starts the wheels at 0.1 so Update's spin runs and speeds up; off, it sets a negative
	/// acceleration so they slow down, and the skid sound stops when they reach zero.
	/// </summary>
	public void ActiveSmokeColor(bool yes){
		if (yes) {
			accRotateTire = 2f;
			speedRotateTire = 0.1f;
			audioSkidmark.Play();
		} else {
			accRotateTire = -2f;
		}

		//disable enable smoke
		for(int i=0;i<SmokeParticles.Length;i++)
			SmokeParticles [i].EnableEmission(yes);
	}

	/// <summary>
	/// Saves the RGB parts to prefs and gives each emitter a start colour chosen between the colour
	/// and a darker version from Utils.
	/// </summary>
	public void ChangeSmokeColor(Color smokecolor){
		Config.COLORSMOKE = smokecolor;
		PlayerPrefs.SetFloat("smokeR", smokecolor.r);
		PlayerPrefs.SetFloat("smokeG", smokecolor.g);
		PlayerPrefs.SetFloat("smokeB", smokecolor.b);
		PlayerPrefs.Save();
		for(int i=0;i<SmokeParticles.Length;i++){
			ParticleSystem.MainModule settings = SmokeParticles[i].main;
			settings.startColor =  Utils.RandomFrom2Color(smokecolor,Utils.DarkFromColor(smokecolor,0.35f));
		}
	}

	/// <summary>
	/// Puts tire prefab "tire/Tire" plus tire on every wheel of the current car, destroying the old
	/// children first; wheels with a positive local x get a mirrored x scale.
	/// </summary>
	public void ChangeTire(int tire){
		CarInfo infoCar = allCars[currentCar].GetComponent<CarInfo>();
		foreach(Transform wh in infoCar.wheels){
			if(wh.childCount >0){
				for(int i=0;i<wh.childCount;i++){
					// Destroy takes effect at the end of the frame, so childCount does not shrink
					// during this loop.
					Destroy(wh.GetChild(i).gameObject);
				}
			}
			GameObject newTire  = (GameObject)Instantiate(Resources.Load("tire/Tire"+tire), wh);
			if(wh.localPosition.x>0)
				newTire.transform.localScale= new Vector3(newTire.transform.localScale.x*-1,newTire.transform.localScale.y,newTire.transform.localScale.z);
		}


	}

	/// <summary>
	/// Uses a saved "&lt;ID&gt;.jpg" from persistentDataPath as the body texture if it exists, else
	/// the car's default texture, then sets the cube map from the car's saved renderer index.
	/// </summary>
	public void SetMainTexture(){
		CarInfo infoCar = allCars[currentCar].GetComponent<CarInfo>();
		string path = Application.persistentDataPath + "/"+(infoCar.ID+ ".jpg");
		if(System.IO.File.Exists(path)){
			byte[] imgToLoad  = System.IO.File.ReadAllBytes(path);
			Texture2D tempTexture = new Texture2D(1024, 1024, TextureFormat.RGB24, false);
			// LoadImage resizes the texture to the image's own size.
			tempTexture.LoadImage(imgToLoad);
			tempTexture.Compress(false);
			tempTexture.Apply();
			// Only the latest loaded texture is kept; the previous one is destroyed.
			if (loadedTexture != null) Destroy(loadedTexture);
			infoCar.BodyRenderer.materials[infoCar.matIndex].mainTexture = loadedTexture = tempTexture;
			if(Config.DEBUG)
				Debug.Log("Load texture from Disk");
		}else{
			infoCar.BodyRenderer.materials[infoCar.matIndex].mainTexture = infoCar.MainTexture.mainTexture;
		}


		// The per-car "renderer-<ID>" value also becomes the global "renderer" pref.
		Config.RENDERER = PlayerPrefs.GetInt("renderer-" + infoCar.ID, 0);
		PlayerPrefs.SetInt("renderer", Config.RENDERER);
		PlayerPrefs.Save();
		infoCar.BodyRenderer.materials[infoCar.matIndex].SetTexture("_Cube", (Texture)Resources.Load("renderer/cuberenderer" + Config.RENDERER));
	}

	//rate

	public void OnClickRate(){
	}
}
