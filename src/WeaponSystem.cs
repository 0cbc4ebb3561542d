/*
 * Fires rockets from the player helicopter. Every frame it follows the PlayerLadder object. Launch
 * spends one of four visible missile slots in turn, starts a two-second cooldown and aims a new
 * Rocket at the nearest living target. The GUI's second button texture turns off on launch and
 * back on when the cooldown ends.
 */
using UnityEngine;

public class WeaponSystem : MonoBehaviour {

	public GameObject m1;
	public GameObject m2;
	public GameObject m3;
	public GameObject m4;
	int currentM;

	public GameObject RocketT;
	float timeBeforeLaunch;

	ManageGUI myGui;

	Transform Target;
	Transform thisT;

	HelicopterController myHeli;

	public Transform ViseurPos;

	public DemolitionHeliOne[] AllTarget;
	public NoEscapeOne[] AllTargetCar;

	public Transform currentTarget;

	public bool isCarMission;

	void Awake()
	{
		myGui = (ManageGUI)GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));
		myHeli = GameObject.Find("Player").GetComponent<HelicopterController>();
		Target = GameObject.Find("PlayerLadder").transform;
		thisT = transform;

		AllTarget = GameObject.Find("AllTarget").GetComponentsInChildren<DemolitionHeliOne>();
		AllTargetCar = GameObject.Find("AllTarget").GetComponentsInChildren<NoEscapeOne>();
	}

	void Start()
	{
		myGui.RefreshSecondBTTexture(true);
	}

	void Update()
	{


		if (timeBeforeLaunch > 0)
		{

			timeBeforeLaunch -= Time.deltaTime;

			if (timeBeforeLaunch <= 0)
			{
				myGui.RefreshSecondBTTexture(true);
			}
		}

		// Keeps the launcher 0.23 units below and 0.8 units behind the ladder, facing the same
		// way; the sight marker sits 25 units ahead.
		thisT.position = Target.position - Vector3.up * 0.23f - Target.forward * 0.8f;
		thisT.rotation = Target.rotation;

		ViseurPos.position = thisT.position + thisT.forward * 25;
	}

	public void Launch()
	{
		if (timeBeforeLaunch > 0 )
			return;

		myGui.RefreshSecondBTTexture(false);

		timeBeforeLaunch = 2;

		Vector3 pos;

		if (currentM == 0)
		{
			m1.SetActive(false);
			pos = m1.transform.position;
		}else if (currentM == 1)
		{
			m2.SetActive(false);
			pos = m2.transform.position;
		}
		else if (currentM == 2)
		{
			m3.SetActive(false);
			pos = m3.transform.position;
		}
		else
		{
			m4.SetActive(false);
			pos = m4.transform.position;
		}

		// The slot index cycles 0, 1, 2, 3, 0; the wrap back to 0 schedules Reload, so all four
		// slots reappear 1.5 s after the fourth shot.
		currentM++;
		if (currentM > 3)
		{
			currentM = 0;
			Invoke("Reload", 1.5f);
		}
			


		// searche
		currentTarget = null;
		// Both loops share nearestDist, so the nearest living target of either kind wins. With none
		// alive, currentTarget stays null and the rocket gets isTeteChercheuse turned off.
		float nearestDist = 100000;
		foreach (DemolitionHeliOne target in AllTarget)
		{
			if (!target.isDead)
			{
				float dist = Utils.DistanceFast(target.transform.position, thisT.position);
				if (dist < nearestDist)
				{
					currentTarget = target.transform;
					nearestDist = dist;
				}
			}
		}
		foreach (NoEscapeOne target in AllTargetCar)
		{
			if (!target.isDead)
			{
				float dist = Utils.DistanceFast(target.transform.position, thisT.position);
				if (dist < nearestDist)
				{
					currentTarget = target.transform;
					nearestDist = dist;
				}
			}
		}

		// On car missions the rocket's MAX_VITESSE is doubled and both VitesseChercheuse values
		// are tripled before SetInit.
		GameObject rocketObj = Instantiate(RocketT, pos, transform.rotation);
		Rocket rocket = rocketObj.GetComponent<Rocket>();
		if (isCarMission)
		{
			rocket.MAX_VITESSE *= 2;
			rocket.VitesseChercheuseY *= 3;
			rocket.VitesseChercheuseX *= 3;
		}
		rocket.SetInit(myHeli.SpeedForward);
		
		if (currentTarget != null)
			rocket.currentTarget = currentTarget;
		else
			rocket.isTeteChercheuse = false;

	}

	void Reload()
	{
		m1.SetActive(true);
		m2.SetActive(true);
		m3.SetActive(true);
		m4.SetActive(true);
	}
}
