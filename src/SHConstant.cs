/*
 * Gathers game-wide constants: economy and life limits, six-entry tables indexed by plane,
 * PlayerPrefs key names, dialog depths, design resolution, resource folders, UI hierarchy paths
 * and tags. Other code reads these by name, so changing a string here changes which saved value,
 * resource or object is found.
 */
using UnityEngine;

public class SHConstant
{  
    /// <summary>
    /// 无效的UID号码
    /// </summary>
    public const int invalidatedUID = 0;

    /// <summary>
    /// 自动发送生命请求的间隔
    /// </summary>
    public const float pollSpanSend = 5f * 60;
    
    /// <summary>
    /// 自动获取生命请求的间隔
    /// </summary>
    public const float pollSpanRequst = 6f * 60;

    /// <summary>
    /// 初始金币
    /// </summary>
    public const ulong defaultCoins = 1000UL;

    /// <summary>
    /// 初始钻石
    /// </summary>
    public const ulong defaultGolds = 8UL;

    /// <summary>
    /// 一天的秒数
    /// </summary>
    public const int dailySecs = 60 * 60 * 24;

    /// <summary>
    /// 最大的场景数
    /// </summary>
    public const int scenes = 3;

    /// <summary>
    /// 最大关数
    /// </summary>
    public const int levels = 10;

    /// <summary>
    /// 最大生命数
    /// </summary>
    public const int maxLives = 10;
    
    /// <summary>
    /// 商店发放的生命数
    /// </summary>
    public const int iapLives = 10;

    /// <summary>
    /// 好友发送给自己的生命
    /// </summary>
    public const int webChatLives = 1;

    /// <summary>
    /// 默认生命恢复秒数
    /// </summary>
    public const int lifeSpanDefault = 120;

    /// <summary>
    /// 生命恢复秒数
    /// </summary>
    public const int lifeSpanAdvance = 600;

    /// <summary>
    /// Has six entries, one per plane, in the same order as the other plane tables; the levels
    /// rise, so later planes need higher levels.
    /// </summary>
    public static int[] unLockType = { 1, 10, 20, 30, 40, 55 }; //战机解锁所需求的等级

	/// <summary>
	/// This table and the stat, picture and prefab tables below are parallel: index i in each
	/// describes the same plane, so all must keep six entries in one order.
	/// </summary>
	public static string[] planeName = {"MI-8", "OH-6", "UH-60", "UH-1","AH-64","CH-47"}; //战机名字
	/// <summary>
	/// Names the three stat tables that follow, in Volume, Speed, Control order.
	/// </summary>
	public static string[] varibleName = {"Volume","Speed","Control"};	//战机音量，速度。控制参数值
	public static float[] VloumeValue = {0.39f,0.37f,0.42f,0.91f,0.41f,0.62f }; //六种机型的音量参数
	public static float[] SpeedValue = {0.25f,0.42f,0.50f,0.67f,1f,0.67f }; //六种机型的速度参数	
	public static float[] ControlValue = {0.20f,0.16f,0.13f,0.50f,0.67f,1f }; //六种机型的控制参数 
	public static string[] planePicName1 = {"plane_01_1","plane_02_1","plane_03_1","plane_04_1","plane_05_1","plane_06_1" }; //提示的小飞机图片 
	public static string[] planePicName2 = {"plane_01_2","plane_02_2","plane_03_2","plane_04_2","plane_05_2","plane_06_2" }; //提示的问好图片
	public static string[] planePrefabName = {"Plane2_Meridian","Plane3_Cessna","Plane1_KingAir","Plane8_B17","Plane6_Boeing","Plane7_C17"}; //预设的飞机名字
	/// <summary>
	/// Has eight hint keys, which do not depend on the plane count.
	/// </summary>
	public static string[] hints = {"hint0","hint1","hint2","hint3","hint4","hint5","hint6","hint7"}; //提示信息

    /// <summary>
    /// Matches the six-entry length of the plane tables above.
    /// </summary>
    public const int planNum = 6; //head-0, planes-6.

    /// <summary>
    /// ID for the stage0 leaderboard (you need only one for a new set of levels)
    /// </summary>
    public const string idleaderboard = "YOUR_LEADERBOARD_ID";

    public const string keyIAPUnLock = "baby3d.uall";
    /// <summary>
    /// SHSendLogin reads and writes kDeviceMac through PlayerPrefs, and SHDataShare also uses
    /// kCoins and kGolds as SHLabelDataSource notification names.
    /// </summary>
    public const string kCoins = "kCoins";
    public const string kGolds = "kGolds";
    public const string kNoAD = "kNoAD";
    public const string kUnLock = "kUnLock";
    public const string kSelectPlane = "kSelectPlane";
    public const string kSoundOn = "kSoundOn";
    public const string kMusicOn = "kMusicOn";
    public const string kSensitivity = "kSensitivity"; //灵敏度
    public const string kLives = "kLives";
    public const string kLifeSpan = "kLifeSpan";
    public const string kDailySent = "kDailySent";

    public const string kLifeChagedTime = "kLifeChagedTime";

    public const string kDeviceMac = "kDeviceMac";

    public const string kReportedScore = "kReportedScore";


    public const string kFacebookBind = "kFacebookBind";
    public const string kFacebookUID = "kFacebookUID";
    public const string kFacebookNick = "kFacebookNick";
    public const string kFacebookAvatar = "kFacebookAvatar";
    public const string kFacebookGender = "kFacebookGender";
    public const string kFacebookAccessToken = "kFacebookAccessToken";
    public const string kFacebookExpirationDate = "kFacebookExpirationDate";
    public const string kFacebookFriends = "kFacebookFriends";
    
    public const string kChartboostTime = "kChartboostTime";
    public const string kChartboostCount = "kChartboostCount";
    public const string kChartboostTimeLobby = "kChartboostTimeLobby";
    public const string kChartboostCountLobby = "kChartboostCountLobby";

    /// <summary>
    /// Dialog Depth
    /// </summary>
    public const int depthMessageDialg = 100;
    /// <summary>
    /// Full-screen dialogs sit at depth 10, below message dialogs at 100, so a message shows over
    /// them.
    /// </summary>
    public const int depthFullScreenDialog = 10;


    /// <summary>
    /// Reference screen size is 960 by 640, a 3:2 aspect.
    /// </summary>
    public const float designWidth = 960f;
    public const float designHeight = 640f;

    /// <summary>
    /// Folder prefixes end with a slash because the UI init scripts append subfolder names
    /// directly.
    /// </summary>
    public const string pathAtlasSD = "AltasSD/";
    public const string pathAtlasHD = "AltasHD/";

    /// <summary>
    /// These are absolute hierarchy paths, each nested in the one before: Camera, then Anchor, then
    /// Panel.
    /// </summary>
    public const string pathNguiCamera = "/UI Root (2D)/Camera";
    public const string pathNguiAnchor = "/UI Root (2D)/Camera/Anchor";
    public const string pathNguiPanel = "/UI Root (2D)/Camera/Anchor/Panel";

    /// <summary>
    /// Tag在Unity中预定义的标签，可以不进行设置
    /// </summary>
    public const string tagLeftJoystick = "LeftJoystick";
    public const string tagRightJoystick = "RightJoystick";
    /// <summary>
    /// Must match the literal tag string the indicator scripts search for.
    /// </summary>
    public const string tagCurrentHelicopter = "CurrentHelicopter";
    
}
