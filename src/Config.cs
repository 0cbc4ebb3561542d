/*
 * Global static state shared by the game's scripts: scene references, settings, screen ratios,
 * scores, mission data and the current game step. Step holds one of the step constants, and
 * scripts such as ConeTouched and CopterPhysique only react when it equals stepInGame. Several
 * constant groups encode states and mission types as plain ints, so a value has to be compared
 * against the matching group. Nothing here initialises the reference fields: they stay null until
 * other code assigns them.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Config {

	public static Color COLORSMOKE;
	public static int TIRE;
	public static int RENDERER;
	public static MyPlayerManager MyPlayer;
	public static GameObject AllControl;
	public static DemolitionCar mDemolitionCar;
	public static ManageMission myMissionManager;
	public static float StoneDistance;
	public static float StoneBillboard;
	/// <summary>
	/// (none)
	/// </summary>
	public static float ObjectDistance = 400f;	// the draw distance of the objects that ManageObject shows
	public static Toast myToast;
	public static GUISkin guiskin;

	/// <summary>
	/// Touch phase codes; they are plain ints, so only code that compares against these names gives
	/// them meaning.
	/// </summary>
	public const int touchNone = 0;
	public const int touchDown = 1;
	public const int touchMove = 2;
	public const int touchUpIn = 3;
	public const int touchUpOut = 4;
	public const int touchUp = 5;

	/// <summary>
	/// Game step codes stored in Step. The values are not in flow order (stepInGame is 1,
	/// stepIntroCam is 7), so a step can only be tested by equality, never by range.
	/// </summary>
	public const int stepRotation = 0;
	public const int stepIntroCam = 7;
	public const int stepInGame = 1;
	public const int stepFin = 2;
	public const int stepFinFailed = 6;
	public const int stepPause = 3;
	public const int stepPauseLowFps = 33;
	public const int stepSlowMotion = 4;
	public const int stepInGameButNotReady = 5;
	public const int stepLoadingMission = 8;
	public const int stepWinMission = 9;
	public const int stepRefuel = 10;
	public const int stepShowMissions = 11;

	/// <summary>
	/// Current game step; ConeTouched and CopterPhysique ignore their triggers unless it equals
	/// stepInGame.
	/// </summary>
	public static int Step;
	public static int LastStep;

	/// <summary>
	/// Mission step codes, separate from the game step codes above.
	/// </summary>
	public const int mstepNone = 0;
	public const int mstepLoading = 1;
	public const int mstepInGame = 2;
	public const int mstepEnd = 3;

	/// <summary>
	/// Mission type codes. Numbers are skipped between entries, so they cannot be used as array
	/// indexes.
	/// </summary>
	public const int typeFreeFlight = 0;
	public const int typeParking = 2;
	public const int typeCheckpoint = 5;
	public const int typeFollowMe = 8;
	public const int typeBirds = 19;
	public const int typeParcours = 22;
	public const int typeRace = 24;
	public const int typeNoEscape = 25;
	public const int typeDemolition = 26;
	public const int typePedestrian = 27;
	public const int typeSurvive = 28;
	public const int typeDodge = 29;
	public const int typeDemolitionCount = 30;
	public const int typeRescue = 31;
	public const int typeRadar = 32;
	public const int typeTutorial = 33;
	public const int typeRescueHeli = 34;
	public const int typeCanadair = 35;
	public const int typeTruck = 36;
	public const int typeWreck = 37;
	public const int typeTempest = 38;
	public const int typeDockerBoat = 39;
	public const int typeNoEscapeRocket = 40;
	public const int typeNoEscapeMagnet = 41;
	public const int typeMeeting = 42;
	public const int typeShakeOff = 43;
	public const int typeArrest = 44;
	public const int typeFollowMeCopter = 45;
	public const int typeDriveBoss = 46;
	public const int typeTrackDrift = 47;

	/// <summary>
	/// Codes for a separate type group, kept apart from the mission types.
	/// </summary>
	public const int typeSBNone = 0;
	public const int typeSBCanadair = 1;

	public static float debugint = 1f;
	public static bool DEBUG = false;
	public static string BundleID = "";
	public static string GameName = "";
	public static int STARS = 0;
	public static int COINS = 0;
	public static int CAR = 0;
	public static bool MODE_DRIFT = false;
	public static float DistanceKM = 0f;
	public static float MaxSpeed = 0f;
	public static Vector3 ForcePositionCopter = Vector3.zero;
	public static Quaternion ForceRotationCopter = Quaternion.identity;
	public static bool ShowCarDamage = false;
	public static float CarDamage = 1f;
	public static bool NOADS = false;
	public static bool UNLOCKLASTLEVEL = false;
	/// <summary>
	/// Paired with checkLowFps; the stepPauseLowFps step exists for a low frame-rate pause.
	/// </summary>
	public static int constLowFps = 25;
	public static bool checkLowFps = true;
	public static bool PauseBecauseInterstitial = false;
	public static bool isInitailzed = false;
	public static bool showIntro = true;
	public static bool comeFromOpengl = false;
	public static int nbMissionMenu = 0;
	public static int nbMissionJouer = 0;
	public static int nbMissionRefuel = 0;
	public static int nbMissionFinished = 0;
	public static int SelectPage = 0;
	public static bool refreshObjectQuality = false;
	public static float refreshObjectQualityTime = 0f;
	public static bool Tablette = false;
	public static bool MiniTablette = false;
	public static bool Mini = false;
	/// <summary>
	/// Default width and height figures, kept beside the ratios below that CreditText uses to scale
	/// its text.
	/// </summary>
	public static float FictifWidth = 800f;
	public static float FictifHeight = 480f;
	public static float HeightRealRatio = 480f;
	public static float WidthRealRatio = 1f;
	/// <summary>
	/// CopterPhysique branches on Pad != 0 when it sets the roll target and when it enables its
	/// hover wobble.
	/// </summary>
	public static int Pad = 1;
	public static int Quality = 0;
	/// <summary>
	/// Full turn in radians; CosSinFast builds its lookup tables over this range.
	/// </summary>
	public static float TwoPi = 6.2831855f;
	/// <summary>
	/// CreditText multiplies its base font sizes by this, so 1 keeps 30 and 20 pixels.
	/// </summary>
	public static float WidthRatio = 1f;
	public static float HeightRatio = 1f;
	public static float screenDPI = 1f;
	public static bool showGUI = false;
	public static int winNbStar = 0;
	public static float currentScore = 0f;
	public static float currentScore2 = 0f;
	public static float currentScore3 = 0f;
	public static string winScore = "";
	public static string failedExplication = "";
	public static bool leftHand = false;
	public static int PadMode = 0;
	public static bool CloseWhenAwake = false;
	public static int isCockpit = 0;
	/// <summary>
	/// Mission currently in play; DebugCar sets it to the mission with Id 1.
	/// </summary>
	public static OneMission currentMISSION = null;
	/// <summary>
	/// Null until filled elsewhere; DebugCar.Awake iterates it, so the list must exist before that
	/// runs.
	/// </summary>
	public static List<OneMission> AllMissions = null;
	public static float AudioTime = 0f;
	public static int MissionStep = 0;
	public static float SpeedAdjust = 4f;
	public static float slowMotionSpeed = 0.2f;
	public static bool StatOnce = false;
	public static bool muteAll = false;
	public static bool muteMusic = false;
	public static int PubProvider = 0;
	public static int PubHz = 2;

	/// <summary>
	/// Enum members carry explicit values from 0 to 5, so the ints stay fixed if entries are
	/// reordered.
	/// </summary>
	public enum PieceEnum {
		WheelFront = 0,
		WheelRear = 1,
		AileLeft = 2,
		AileRight = 3,
		FuselageMain = 4,
		FuselageRear = 5
	}
}
