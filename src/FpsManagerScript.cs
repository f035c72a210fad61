/*
 * Runs the player's first-person view in a zombie shooter. Start loads the chosen gun prefab and
 * its crosshair, reads options and item counts, and picks a touch or keyboard input handler for
 * the platform. Each frame, Update calls the UpdateProcess delegate; in play this is UpdateGame,
 * which runs the flare timeout, crosshair recoil, input, bullet-time timer and camera shake in
 * that order. Pause, store and revival flows disable this component, save the bomb and bullet-time
 * counts to GameManager and pause the zombie manager, and Play restores all of it. Private methods
 * with no caller in this class, such as Play, Revival and HellRefresh, can only be reached through
 * Unity message dispatch, and the popups created here are sent this game object through
 * SetControl.
 */
using UnityEngine;

public class FpsManagerScript : MonoBehaviour
{
    private delegate void ProcessInput();

    private delegate void ProcessUpdate();

    private const int TUTORIAL_ITEMCOUNT = 0;

    /// <summary>
    /// Same 8-second limit that UpdateBlitTime checks with a literal 8f.
    /// </summary>
    private const float BULLET_TIME = 8f;

    private const float BOMB_TIME = 0.5f;

    private const float FLARE_TIME = 4f;

    public Camera UiCamera;

    private UiScript m_sUiScript;

    public GameObject CrossHair;

    public GameObject CrossHair_ShotGun;

    /// <summary>
    /// Crosshair instance made in Start; the four arm fields below are its children, moved together
    /// by CrossHairFire and UpdateCrossFire.
    /// </summary>
    private GameObject m_gCrossHair;

    /// <summary>
    /// For the shotgun crosshair these hold the diagonal corners, mapped as Start sets them:
    /// leftdown to Lt, leftup to Rt, rightup to Up, rightdown to Dn. CrossHairFire's signs rely on
    /// that mapping.
    /// </summary>
    private GameObject m_gCrossHair_Lt;

    private GameObject m_gCrossHair_Rt;

    private GameObject m_gCrossHair_Up;

    private GameObject m_gCrossHair_Dn;

    /// <summary>
    /// True while the arms are springing back after a shot; UpdateCrossFire clears it once they
    /// reach rest.
    /// </summary>
    private bool m_bCrossFire;

    /// <summary>
    /// Units per second of game time at which the arms return, set to 5 on each shot.
    /// </summary>
    private float m_fCrossSpeed;

    /// <summary>
    /// Picks the diagonal four-corner layout and its ±4 / ±3 spread instead of the straight ±3 /
    /// ±1.5 one.
    /// </summary>
    private bool m_bShotGunCheck;

    private GameObject myGun;

    public GunScript m_sGunScript;

    public GameObject m_objEnd;

    public GameObject m_objPause;

    public GameObject m_objReload;

    /// <summary>
    /// From the options; multiplies touch delta pixels into degrees of rotation.
    /// </summary>
    private float sensitivity;

    private Color BOMB_COLOR = new Color(1f, 0.2f, 0.2f, 0f);

    private float m_fPreTilt;

    /// <summary>
    /// Sum of Time.deltaTime over frames where UpdateGame runs and is not paused; the clock for the
    /// flare timeout.
    /// </summary>
    private float m_fTime;

    private bool m_bFlare;

    /// <summary>
    /// Value of m_fTime after which UpdateGame turns the blur off.
    /// </summary>
    private float m_fTimeFlare;

    /// <summary>
    /// Upward offsets in local units that each shake adds to m_vOffSetBase when it starts.
    /// </summary>
    private float DAMAGE_MOVE = 0.05f;

    private float BOMB_MOVE = 0.2f;

    private float BOSSSHAKE_MOVE = 0.06f;

    /// <summary>
    /// Units per second by which the shake offset shrinks in UpdateShake.
    /// </summary>
    private float BOMB_MOVE_DECREASE = 2.5f;

    /// <summary>
    /// Length in seconds after which UpdateShake snaps the view back to rest.
    /// </summary>
    private float m_fShakeTime;

    private int m_iHp;

    public GameObject m_objHpGage;

    public AudioClip sndDamage1;

    public AudioClip sndDamage2;

    public AudioClip sndDie;

    public AudioClip[] sndMissionStart;

    public AudioClip sndMissionFailed;

    public AudioClip sndBlitTime;

    public AudioClip sndRecoveryHp;

    public AudioClip sndReload;

    public AudioClip sndButton_Ok;

    public AudioClip[] m_arrHellWaveStart;

    public AudioClip[] m_arrHellGateStart;

    public AudioClip[] m_arrHellWaveTurn;

    public AudioClip m_sndBomb;

    public AudioClip m_sndHellGate;

    public AudioClip m_sndHellGateFail;

    /// <summary>
    /// Flipped on every hit so the two damage sounds alternate, even on hits whose sound is
    /// skipped.
    /// </summary>
    private bool m_bDamage;

    private bool m_bShake;

    private bool m_bShakeColor;

    /// <summary>
    /// Time elapsed in the current shake; each shake starter resets it to 0.
    /// </summary>
    private float m_fBombTime;

    private Color m_cShakeColor;

    /// <summary>
    /// Per-second decay used by UpdateShake; each shake starter sets its own value.
    /// </summary>
    private float m_fShakeDecrease;

    /// <summary>
    /// True while bullet time runs; PressBlitTime ignores presses while it is set.
    /// </summary>
    private bool m_bBlitTime;

    public float BlitTimeIntensity = 0.5f;

    public int BlitTimeIterations = 1;

    public float BlitTimeSpread = 0.3f;

    public Color BLIT_COLOR = new Color(1f, 1f, 1f, 0f);

    /// <summary>
    /// Scaled seconds since bullet time started.
    /// </summary>
    private float m_fBulletTime;

    private ZombieManagerScript m_sZombieManager;

    public GameObject m_objTxtUpgrade;

    private TextMesh m_tBlitTime;

    private ExText m_tBlitTimeBuy;

    private TextMesh m_tBomb;

    private ExText m_tBombBuy;

    private TextMesh m_tRecoveryBuy;

    /// <summary>
    /// Gp price of each HP recovery, indexed by m_iCurrentRecoveryHp. Since that index stops at 4,
    /// the fifth and later purchases all cost 16000.
    /// </summary>
    private readonly int[] m_arrRecoveryHp = new int[5] { 1000, 2000, 4000, 8000, 16000 };

    private int m_iBlitTime;

    private int m_iBomb;

    /// <summary>
    /// Number of HP recoveries paid for, capped at 4 by PressHp.
    /// </summary>
    private int m_iCurrentRecoveryHp;

    protected bool m_bVibration;

    /// <summary>
    /// Platform handler chosen in Start: UpdateIphone on iPhone and Android, UpdateKeyBoard
    /// elsewhere.
    /// </summary>
    private ProcessInput UpdateInput;

    /// <summary>
    /// Called by Update every frame. Start sets it before the first Update; UpdateOption leaves the
    /// game idle until SetGameUpdate is called.
    /// </summary>
    private ProcessInput UpdateProcess;

    private bool m_bOnApplicationPause;

    /// <summary>
    /// Set by EndGame, MissionFail and EndRevival, and cleared by Revival; while true, Damage does
    /// nothing and UpdateGame skips its per-frame work.
    /// </summary>
    private bool m_bEnd;

    public GameObject m_objTutorial;

    /// <summary>
    /// Rest local position captured in Start. Every shake offsets from it and returns to it.
    /// </summary>
    protected Vector3 m_vOffSetBase;

    /// <summary>
    /// Time scale to restore on resume; InGamePause replaces 0 with 1 so a resume never leaves the
    /// game frozen.
    /// </summary>
    private float m_fPreTime;

    /// <summary>
    /// Finger ids of the current fire and look touches, matched against Ended and Moved touches in
    /// UpdateIphone.
    /// </summary>
    private int m_iTouchId_FIre;

    private int m_iTouchId_Move;

    /// <summary>
    /// These limits match the literals in the clamps: pitch stays within 353.2..360 or 0..6.8, and
    /// yaw within 347.9..360 or 0..12.1, so the view turns at most 6.8° up or down and 12.1° left
    /// or right.
    /// </summary>
    public const float UpRotateX = 353.2f;

    public const float DownRotateX = 6.8f;

    public const float LeftRotateY = 347.9f;

    public const float RightRotateY = 12.1f;

    private const float TIME_CROSS = 0.3f;

    private const float MIN_DISTANCE = 1.5f;

    private const float MAX_DISTANCE = 3f;

    /// <summary>
    /// Same factor as the literal 5f that KeyMove uses when lerping back to center.
    /// </summary>
    public const float SpeedReturn = 5f;

    public bool isAutoCenter;

    private TextMesh m_tBerserkScore;

    private BERSERK_MODE m_eBerserk = BERSERK_MODE.BerserkNon;

    /// <summary>
    /// Matches the literal 4 used by indicateHp and PressHp.
    /// </summary>
    private const int MAX_HELLGATE_RECOVERYHP = 4;

    /// <summary>
    /// Set when the option's GameHandler is false; the gun is then mirrored and the touch halves
    /// for firing and looking are swapped.
    /// </summary>
    private bool m_bLeftHandler;

    /// <summary>
    /// Set only by BuyItem and cleared by Play, PurchasePlay and Start; while set, UpdateGame
    /// neither advances m_fTime nor runs its work.
    /// </summary>
    private bool m_bPause;

    private Vector2 m_vPrePos = default(Vector2);

    private float speed = 0.5f;

    private float x;

    private float y;

    /// <summary>
    /// Start has to create myGun before SetOption runs, because SetOption reads and writes the
    /// gun's scale.
    /// </summary>
    private void Start()
    {
        string strGun = GameManager.instance.strGun;
        // The gun prefab is loaded by name from Resources; parenting it to this transform makes it
        // follow the view's rotation and shake.
        GameObject original = (GameObject)Resources.Load("Game/Guns/" + strGun);
        myGun = (GameObject)Instantiate(original);
        m_sGunScript = myGun.GetComponent<GunScript>();
        myGun.transform.parent = transform;
        if (GameManager.instance.GetShotGunCompareName(strGun))
        {
            m_bShotGunCheck = true;
            m_gCrossHair = (GameObject)Instantiate(CrossHair_ShotGun);
            m_gCrossHair.transform.parent = transform;
            m_gCrossHair_Lt = m_gCrossHair.transform.FindChild("CrossHair_leftdown").gameObject;
            m_gCrossHair_Rt = m_gCrossHair.transform.FindChild("CrossHair_leftup").gameObject;
            m_gCrossHair_Up = m_gCrossHair.transform.FindChild("CrossHair_rightup").gameObject;
            m_gCrossHair_Dn = m_gCrossHair.transform.FindChild("CrossHair_rightdown").gameObject;
        }
        else
        {
            m_gCrossHair = (GameObject)Instantiate(CrossHair);
            m_gCrossHair.transform.parent = transform;
            m_gCrossHair_Lt = m_gCrossHair.transform.FindChild("CrossHair_left").gameObject;
            m_gCrossHair_Rt = m_gCrossHair.transform.FindChild("CrossHair_right").gameObject;
            m_gCrossHair_Up = m_gCrossHair.transform.FindChild("CrossHair_up").gameObject;
            m_gCrossHair_Dn = m_gCrossHair.transform.FindChild("CrossHair_down").gameObject;
            m_bShotGunCheck = false;
        }
        // Time scale is global and persists across scene loads, so lines below reset it to 1,
        // undoing any 0 left by a pause elsewhere.
        m_sUiScript = UiCamera.GetComponent<UiScript>();
        EndScript endScript = (EndScript)GetComponent("EndScript");
        endScript.enabled = false;
        Time.timeScale = 1f;
        m_fPreTime = 1f;
        SetOption();
        m_bDamage = false;
        m_bBlitTime = false;
        m_bShake = false;
        m_bShakeColor = false;
        m_bPause = false;
        GameManager.instance.SetBlitTime(m_bBlitTime);
        // Captured before any shake can move the transform, so it is the true rest position.
        m_vOffSetBase = transform.localPosition;
        m_sZombieManager = GameObject.Find("ZombieManager").GetComponent<ZombieManagerScript>();
        m_bFlare = false;
        m_tBerserkScore = transform.FindChild("txtBonusScore").GetComponent<TextMesh>();
        GameManager.instance.SetView(m_tBerserkScore.gameObject, false);
        if (ZombieManagerScript.GameMode == GAMEMODE.GAME_HELLWAVE)
        {
            int iClip = Random.Range(0, m_arrHellWaveStart.Length);
            Camera.main.audio.clip = m_arrHellWaveStart[iClip];
            Camera.main.audio.Play();
        }
        else if (ZombieManagerScript.GameMode == GAMEMODE.GAME_HELLGATE)
        {
            int iClip = Random.Range(0, m_arrHellGateStart.Length);
            Camera.main.audio.clip = m_arrHellGateStart[iClip];
            Camera.main.audio.Play();
        }
        else
        {
            // Outside the tutorial, when the GameManager event flag is set, the last clip of
            // sndMissionStart is played. Otherwise the integer Random.Range excludes its upper
            // bound, so the last clip is never picked: with 4 clips it returns 0, 1 or 2.
            if (!ZombieManagerScript.STAGE_TUTORIAL && GameManager.instance.ZooZooBubbleEventState)
            {
                Camera.main.audio.clip = sndMissionStart[sndMissionStart.Length - 1];
            }
            else
            {
                int iClip = Random.Range(0, sndMissionStart.Length - 1);
                Camera.main.audio.clip = sndMissionStart[iClip];
            }
            Camera.main.audio.volume = 150f;
            Camera.main.audio.Play();
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            UpdateInput = UpdateIphone;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            UpdateInput = UpdateIphone;
        }
        else
        {
            UpdateInput = UpdateKeyBoard;
        }
        // In the tutorial this component is disabled at once, so Update does not run until Play
        // re-enables it; the rest of Start still runs.
        if (ZombieManagerScript.STAGE_TUTORIAL)
        {
            SetScript(sw: false);
        }
        // With STAGE_OPTION_NOTI set, UpdateProcess becomes the empty UpdateOption, and game logic
        // waits until SetGameUpdate is called.
        SetGameUpdate();
        if (ZombieManagerScript.STAGE_OPTION_NOTI)
        {
            UpdateProcess = UpdateOption;
        }
        // These UI objects are found by exact name and must exist in the scene, or the
        // GetComponent calls throw.
        m_tBlitTime = GameObject.Find("txtBlitTime").GetComponent<TextMesh>();
        m_tBomb = GameObject.Find("txtBomb").GetComponent<TextMesh>();
        m_tBombBuy = GameObject.Find("Bomb").transform.FindChild("text_Buy").GetComponent<ExText>();
        m_tBlitTimeBuy = GameObject.Find("BlitTime").transform.FindChild("text_Buy").GetComponent<ExText>();
        m_tRecoveryBuy = GameObject.Find("ItemHP").transform.FindChild("txtCostHP").GetComponent<TextMesh>();
        GameManager.instance.SetView(m_tBombBuy.gameObject, false);
        GameManager.instance.SetView(m_tBlitTimeBuy.gameObject, false);
        // The tutorial grants 0 bombs and 1 bullet time without reading GameManager, and OnDisable
        // likewise skips writing them back.
        if (ZombieManagerScript.STAGE_TUTORIAL)
        {
            m_iBomb = 0;
            m_iBlitTime = 1;
        }
        else
        {
            m_iBomb = GameManager.instance.Grenade;
            m_iBlitTime = GameManager.instance.BlitTime;
        }
        SetBlitTime(m_iBlitTime);
        SetBomb(m_iBomb);
    }

    /// <summary>
    /// The only shown way to move UpdateProcess from UpdateOption back to the game loop.
    /// </summary>
    public void SetGameUpdate()
    {
        UpdateProcess = UpdateGame;
    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// SetScript(false) disables this component and so triggers this method; each pause, store
    /// popup or end therefore writes the counts back to GameManager, except in the tutorial.
    /// </summary>
    private void OnDisable()
    {
        if (!ZombieManagerScript.STAGE_TUTORIAL)
        {
            GameManager.instance.Grenade = m_iBomb;
            GameManager.instance.BlitTime = m_iBlitTime;
        }
    }

    /// <summary>
    /// Each shot pushes the arms out to a fixed spread, and UpdateCrossFire pulls them back in.
    /// Normal arms go to ±3 on one axis and rest at ±1.5; shotgun corners go to (±4, ±4) and rest
    /// at (±3, ±3). In hell gate berserk the UI camera animation is stopped, then played again so
    /// it restarts.
    /// </summary>
    public void CrossHairFire()
    {
        if (m_bShotGunCheck)
        {
            Vector3 localPosition = m_gCrossHair_Lt.transform.localPosition;
            localPosition.x = -4f;
            localPosition.y = -4f;
            m_gCrossHair_Lt.transform.localPosition = localPosition;
            localPosition = m_gCrossHair_Rt.transform.localPosition;
            localPosition.x = 4f;
            localPosition.y = 4f;
            m_gCrossHair_Rt.transform.localPosition = localPosition;
            localPosition = m_gCrossHair_Up.transform.localPosition;
            localPosition.x = -4f;
            localPosition.y = 4f;
            m_gCrossHair_Up.transform.localPosition = localPosition;
            localPosition = m_gCrossHair_Dn.transform.localPosition;
            localPosition.x = 4f;
            localPosition.y = -4f;
            m_gCrossHair_Dn.transform.localPosition = localPosition;
        }
        else
        {
            Vector3 vPos = m_gCrossHair_Lt.transform.localPosition;
            vPos.x = -3f;
            m_gCrossHair_Lt.transform.localPosition = vPos;
            vPos = m_gCrossHair_Rt.transform.localPosition;
            vPos.x = 3f;
            m_gCrossHair_Rt.transform.localPosition = vPos;
            vPos = m_gCrossHair_Up.transform.localPosition;
            vPos.y = 3f;
            m_gCrossHair_Up.transform.localPosition = vPos;
            vPos = m_gCrossHair_Dn.transform.localPosition;
            vPos.y = -3f;
            m_gCrossHair_Dn.transform.localPosition = vPos;
        }
        m_fCrossSpeed = 5f;
        m_bCrossFire = true;
        if (ZombieManagerScript.GameMode == GAMEMODE.GAME_HELLGATE && m_eBerserk != BERSERK_MODE.BerserkNon)
        {
            UiCamera.animation.Stop();
            UiCamera.animation.Play();
        }
    }

    /// <summary>
    /// Moves each arm toward the center by m_fCrossSpeed × fTime, but checks only the left arm for
    /// stopping, then snaps all four to rest. Normal example with speed 5 and fTime 0.1: -3 → -2.5
    /// → -2.0 → -1.5 (not past -1.5, so it goes on) → -1.0, which passes the limit and snaps to
    /// -1.5.
    /// </summary>
    private void UpdateCrossFire(float fTime)
    {
        if (!m_bCrossFire)
        {
            return;
        }
        bool bStop = false;
        float fMove = m_fCrossSpeed * fTime;
        Vector3 localPosition = m_gCrossHair_Lt.transform.localPosition;
        localPosition.x += fMove;
        if (m_bShotGunCheck)
        {
            localPosition.y += fMove;
            // Shotgun example with speed 5 and fTime 0.1: x goes -4 → -3.5 → -3.0 (equal, not
            // past) → -2.5, then every corner snaps to (±3, ±3).
            if (-3f < localPosition.x)
            {
                bStop = true;
            }
            Vector3 vPosRt = m_gCrossHair_Rt.transform.localPosition;
            vPosRt.x -= fMove;
            vPosRt.y -= fMove;
            Vector3 vPosUp = m_gCrossHair_Up.transform.localPosition;
            vPosUp.x += fMove;
            vPosUp.y -= fMove;
            Vector3 vPosDn = m_gCrossHair_Dn.transform.localPosition;
            vPosDn.x -= fMove;
            vPosDn.y += fMove;
            if (bStop)
            {
                localPosition.x = -3f;
                localPosition.y = -3f;
                vPosRt.x = 3f;
                vPosRt.y = 3f;
                vPosUp.x = -3f;
                vPosUp.y = 3f;
                vPosDn.x = 3f;
                vPosDn.y = -3f;
                m_bCrossFire = false;
            }
            m_gCrossHair_Lt.transform.localPosition = localPosition;
            m_gCrossHair_Rt.transform.localPosition = vPosRt;
            m_gCrossHair_Up.transform.localPosition = vPosUp;
            m_gCrossHair_Dn.transform.localPosition = vPosDn;
        }
        else
        {
            if (-1.5f < localPosition.x)
            {
                bStop = true;
            }
            Vector3 vPosRt = m_gCrossHair_Rt.transform.localPosition;
            vPosRt.x -= fMove;
            Vector3 vPosUp = m_gCrossHair_Up.transform.localPosition;
            vPosUp.y -= fMove;
            Vector3 vPosDn = m_gCrossHair_Dn.transform.localPosition;
            vPosDn.y += fMove;
            if (bStop)
            {
                localPosition.x = -1.5f;
                vPosRt.x = 1.5f;
                vPosUp.y = 1.5f;
                vPosDn.y = -1.5f;
                m_bCrossFire = false;
            }
            m_gCrossHair_Lt.transform.localPosition = localPosition;
            m_gCrossHair_Rt.transform.localPosition = vPosRt;
            m_gCrossHair_Up.transform.localPosition = vPosUp;
            m_gCrossHair_Dn.transform.localPosition = vPosDn;
        }
    }

    /// <summary>
    /// Only the shown number is capped at 999; the stored count is not. A count of 0 or less swaps
    /// the number for the buy prompt, except in the tutorial, where "0" is shown and the views are
    /// left unchanged.
    /// </summary>
    private void SetBlitTime(int iBlitTime)
    {
        int i = iBlitTime;
        i = (i > 999) ? 999 : i;
        m_tBlitTime.text = i.ToString();
        if (0 >= i)
        {
            if (ZombieManagerScript.STAGE_TUTORIAL)
            {
                m_tBlitTime.text = "0";
                return;
            }
            GameManager.instance.SetView(m_tBlitTime.gameObject, false);
            GameManager.instance.SetView(m_tBlitTimeBuy.gameObject, true);
        }
        else
        {
            GameManager.instance.SetView(m_tBlitTime.gameObject, true);
            GameManager.instance.SetView(m_tBlitTimeBuy.gameObject, false);
        }
    }

    /// <summary>
    /// Same display rules as SetBlitTime, applied to the grenade label and its buy prompt.
    /// </summary>
    private void SetBomb(int iBomb)
    {
        int i = iBomb;
        i = (i > 999) ? 999 : i;
        m_tBomb.text = i.ToString();
        if (0 >= i)
        {
            if (ZombieManagerScript.STAGE_TUTORIAL)
            {
                m_tBomb.text = "0";
                return;
            }
            GameManager.instance.SetView(m_tBomb.gameObject, false);
            GameManager.instance.SetView(m_tBombBuy.gameObject, true);
        }
        else
        {
            GameManager.instance.SetView(m_tBomb.gameObject, true);
            GameManager.instance.SetView(m_tBombBuy.gameObject, false);
        }
    }

    /// <summary>
    /// Also runs on each Play, so the pause menu's option changes take effect. Abs is taken first
    /// so repeated calls set the mirror state rather than toggling it: X scale is positive when
    /// GameHandler is true and negative otherwise.
    /// </summary>
    protected void SetOption()
    {
        OptionData optionData = GameManager.instance.optionData;
        sensitivity = optionData.GameSensitivity;
        m_bVibration = optionData.GameVibration;
        Vector3 localScale = myGun.transform.localScale;
        float fScaleX = localScale.x;
        fScaleX = Mathf.Abs(fScaleX);
        if (optionData.GameHandler)
        {
            localScale.x = fScaleX;
            m_bLeftHandler = false;
        }
        else
        {
            localScale.x = 0f - fScaleX;
            m_bLeftHandler = true;
        }
        myGun.transform.localScale = localScale;
        UiCamera.SendMessage("SetOption");
    }

    /// <summary>
    /// Modes other than BerserkNon index GameSetting's BERSERK_DAMAGE and BERSERK_RATE by the
    /// enum's int value, so those arrays need an entry at every such value. BerserkNon plays the
    /// fail sound and passes zero bonuses to the gun.
    /// </summary>
    private void SetBerserk(BERSERK_MODE eBerserk)
    {
        m_eBerserk = eBerserk;
        switch (eBerserk)
        {
            case BERSERK_MODE.BerserkNon:
                audio.PlayOneShot(m_sndHellGateFail);
                m_sGunScript.SetBerserk(eBerserk, 0f, 0f);
                break;
            default:
                audio.PlayOneShot(m_sndHellGate);
                m_sGunScript.SetBerserk(eBerserk, GameSetting.instance.BERSERK_DAMAGE[(int)eBerserk], GameSetting.instance.BERSERK_RATE[(int)eBerserk]);
                break;
        }
    }

    /// <summary>
    /// Stops this component's Update, tells the gun, moves the mission text and end panel to fixed
    /// positions in front of the camera, and hands control to EndScript through OnStart. m_bEnd
    /// then blocks further damage.
    /// </summary>
    private void EndGame()
    {
        Time.timeScale = 1f;
        SetScript(sw: false);
        myGun.SendMessage("EndGame");
        GameObject.Find("txtMission").transform.localPosition = new Vector3(0f, 34f, 89f);
        m_objEnd.transform.localPosition = new Vector3(0f, 0f, 89f);
        EndScript endScript = (EndScript)GetComponent("EndScript");
        endScript.enabled = true;
        endScript.OnStart();
        m_bEnd = true;
    }

    /// <summary>
    /// Counts are saved before the revival popup is created under the UI camera; the popup gets
    /// this object, the shield-zombie flag and a request to set gun bullets.
    /// </summary>
    private void MissionFail()
    {
        GameManager.instance.Grenade = m_iBomb;
        GameManager.instance.BlitTime = m_iBlitTime;
        GameObject objRevival = (GameObject)Instantiate(Resources.Load("Game/Revival"));
        objRevival.transform.parent = UiCamera.transform;
        objRevival.transform.localPosition = new Vector3(0f, 0f, 20f);
        objRevival.SendMessage("SetControl", gameObject);
        objRevival.SendMessage("SetdShieldZombieShow", m_sZombieManager.m_bShieldZombieShow);
        objRevival.SendMessage("SetGunBullet");
        m_bEnd = true;
        SetScript(sw: false);
    }

    /// <summary>
    /// Clears zombies through the zombie manager's Bomb, with the same shake, sound and vibration
    /// as a grenade, without spending one. It reopens m_bEnd but does not re-enable this component;
    /// among the shown methods only Play does that.
    /// </summary>
    private void Revival()
    {
        m_sZombieManager.Bomb();
        if (m_bVibration)
        {
            iPhoneUtils.Vibrate();
        }
        BombShake();
        SoundBomb();
        m_sGunScript.Revival();
        m_sUiScript.SendMessage("SetRevival");
        m_bEnd = false;
    }

    /// <summary>
    /// Final failure after revival: plays the failed clip, ends the gun's revival state and keeps
    /// the game stopped.
    /// </summary>
    private void EndRevival()
    {
        audio.clip = sndMissionFailed;
        audio.Play();
        m_sGunScript.EndRevival();
        m_bEnd = true;
        SetScript(sw: false);
    }

    /// <summary>
    /// Shows the upgrade text prefab and destroys it after 0.7 seconds.
    /// </summary>
    private void Upgrade()
    {
        GameObject objUpgrade = (GameObject)Instantiate(m_objTxtUpgrade);
        Destroy(objUpgrade, 0.7f);
    }

    public void Flare()
    {
        // Calling this again during a flare only moves the deadline to 3 seconds after the current
        // m_fTime.
        m_bFlare = true;
        GetComponent<BlurEffect>().enabled = true;
        // The flare timer uses m_fTime, which only counts while the game is not paused or over;
        // the timeout in UpdateGame turns the blur off again.
        m_fTimeFlare = m_fTime + 3f;
    }

    public void SetEffectDamage(bool bEffect)
    {
        m_sGunScript.SetEffectDamage(bEffect);
    }

    /// <summary>
    /// Hits are ignored once the game has ended. A hit never cuts off the HP-recovery sound;
    /// otherwise it alternates two clips. The view jumps 0.05 up, which decays at 2.5 per second,
    /// so the bounce fades within about 0.02 seconds, although the shake stays active for 0.5
    /// seconds.
    /// </summary>
    public void Damage(float fDamage, Vector3 vPos, ZOMBIEGROUP eZombie)
    {
        if (!m_bEnd)
        {
            bool bPlaySound = true;
            if (audio.isPlaying && (audio.clip == sndRecoveryHp))
            {
                bPlaySound = false;
            }
            if (bPlaySound)
            {
                if (m_bDamage)
                {
                    audio.clip = sndDamage1;
                }
                else
                {
                    audio.clip = sndDamage2;
                }
                audio.Play();
            }
            m_bDamage = !m_bDamage;
            m_sGunScript.Damage(fDamage, vPos, eZombie);
            m_bShake = true;
            m_fShakeTime = 0.5f;
            m_fShakeDecrease = BOMB_MOVE_DECREASE;
            Vector3 vOffSetBase = m_vOffSetBase;
            vOffSetBase.y += DAMAGE_MOVE;
            transform.localPosition = vOffSetBase;
            m_fBombTime = 0f;
        }
    }

    /// <summary>
    /// In berserk mode each kill shows "+score" and restarts the label's animation from the start;
    /// only the default game mode forwards the kill to the gun.
    /// </summary>
    private void IncreseZombieKill(int iScore)
    {
        if (m_eBerserk != BERSERK_MODE.BerserkNon)
        {
            GameManager.instance.SetView(m_tBerserkScore.gameObject, true);
            m_tBerserkScore.text = "+" + iScore;
            m_tBerserkScore.animation.Stop();
            m_tBerserkScore.animation.Play();
        }
        if (ZombieManagerScript.GameMode == GAMEMODE.GAME_DEFAULT)
        {
            myGun.SendMessage("IncreseKill");
        }
    }

    /// <summary>
    /// Looks up the component by type name, which resolves to this script on this object; disabling
    /// it stops Update and fires OnDisable.
    /// </summary>
    private void SetScript(bool sw)
    {
        FpsManagerScript fpsManagerScript = (FpsManagerScript)GetComponent("FpsManagerScript");
        fpsManagerScript.enabled = sw;
    }

    /// <summary>
    /// Resumes after a popup or the pause menu. Counts are reread from GameManager, since a store
    /// may have changed them, then the time scale, this component, the zombies and the options are
    /// restored.
    /// </summary>
    private void Play()
    {
        m_iBomb = GameManager.instance.Grenade;
        m_iBlitTime = GameManager.instance.BlitTime;
        SetBomb(m_iBomb);
        SetBlitTime(m_iBlitTime);
        m_bPause = false;
        Time.timeScale = m_fPreTime;
        SetScript(sw: true);
        m_sZombieManager.SetPause(false);
        SetOption();
    }

    /// <summary>
    /// Lighter resume: restores the time scale and the zombies and clears m_bPause, but neither
    /// re-enables this component nor reloads the counts.
    /// </summary>
    private void PurchasePlay()
    {
        m_bPause = false;
        Time.timeScale = m_fPreTime;
        m_sZombieManager.SetPause(false);
    }

    /// <summary>
    /// Hiding is always forwarded; showing happens only while at least one bomb is left.
    /// </summary>
    public void IndicateBomb(bool bOn)
    {
        if (bOn)
        {
            if (0 < m_iBomb)
            {
                UiCamera.SendMessage("IndicateBomb", bOn);
            }
        }
        else
        {
            UiCamera.SendMessage("IndicateBomb", bOn);
        }
    }

    /// <summary>
    /// Hiding is always forwarded; showing in hell gate mode depends on the recovery count.
    /// </summary>
    public void indicateHp(bool bOn)
    {
        if (bOn)
        {
            if (ZombieManagerScript.GameMode == GAMEMODE.GAME_HELLGATE)
            {
                if (4 >= m_iCurrentRecoveryHp)
                {
                    UiCamera.SendMessage("IndicateHp", bOn);
                }
            }
            else
            {
                UiCamera.SendMessage("IndicateHp", bOn);
            }
        }
        else
        {
            UiCamera.SendMessage("IndicateHp", bOn);
        }
    }

    /// <summary>
    /// Saves the current time scale for the later resume but does not change it; callers such as
    /// BuyItem set it to 0 themselves.
    /// </summary>
    private void InGamePause()
    {
        m_fPreTime = Time.timeScale;
        if (m_fPreTime == 0f)
        {
            m_fPreTime = 1f;
        }
        m_sZombieManager.SetPause(true);
    }

    /// <summary>
    /// Hell gate mode shows the current hell gate score on the pause menu, and the other modes show
    /// the zombie manager's hell wave kill count.
    /// </summary>
    private void Pause()
    {
        SetScript(sw: false);
        InGamePause();
        if (ZombieManagerScript.GameMode == GAMEMODE.GAME_HELLGATE)
        {
            m_objPause.SendMessage("SetCount", GameManager.instance.CurrentHellGateScore);
        }
        else
        {
            m_objPause.SendMessage("SetCount", m_sZombieManager.CurHellWaveKill);
        }
        m_objPause.SendMessage("OnStart");
    }

    /// <summary>
    /// Both refresh handlers pick their voice from m_arrHellWaveTurn.
    /// </summary>
    private void HellRefresh()
    {
        myGun.SendMessage("HellRefresh");
        int iClip = Random.Range(0, m_arrHellWaveTurn.Length);
        Camera.main.audio.clip = m_arrHellWaveTurn[iClip];
        Camera.main.audio.Play();
    }

    private void HellGateRefresh()
    {
        myGun.SendMessage("HellGateRefresh");
        int iClip = Random.Range(0, m_arrHellWaveTurn.Length);
        Camera.main.audio.clip = m_arrHellWaveTurn[iClip];
        Camera.main.audio.Play();
    }

    private void UpdateOption()
    {
    }

    /// <summary>
    /// Crosshair recoil uses GameManager's game time, while the flare, bullet-time and shake timers
    /// use Time.deltaTime.
    /// </summary>
    private void UpdateGame()
    {
        if (!m_bPause)
        {
            m_fTime += Time.deltaTime;
            if (!m_bEnd)
            {
                if (m_bFlare && m_fTimeFlare < m_fTime)
                {
                    BlurEffect blurEffect = (BlurEffect)GetComponent("BlurEffect");
                    blurEffect.enabled = false;
                    m_bFlare = false;
                }
                float gameTime = GameManager.instance.GetGameTime(false);
                UpdateCrossFire(gameTime);
                UpdateInput();
                UpdateBlitTime();
                UpdateShake();
            }
        }
    }

    private void Update()
    {
        UpdateProcess();
    }

    /// <summary>
    /// Counts Time.deltaTime, which scales with Time.timeScale, so the 8-second limit is in scaled
    /// time.
    /// </summary>
    private void UpdateBlitTime()
    {
        if (m_bBlitTime)
        {
            m_fBulletTime += Time.deltaTime;
            if (8f < m_fBulletTime)
            {
                UnBlitTime();
            }
        }
    }

    /// <summary>
    /// Clears the flag and tells GameManager and the zombie manager, mirroring what BlitTime turned
    /// on.
    /// </summary>
    private void UnBlitTime()
    {
        m_bBlitTime = false;
        GameManager.instance.SetBlitTime(false);
        m_sZombieManager.SetBlitItem(false);
    }

    /// <summary>
    /// Each frame the distance from rest shrinks by deltaTime × decay and the sign flips whenever
    /// the view is above rest, so it bounces around m_vOffSetBase. Bomb example with dt 0.02: +0.2
    /// → -0.15 → +0.10 → -0.05 → 0. After m_fShakeTime it snaps to rest.
    /// </summary>
    private void UpdateShake()
    {
        if (m_bShake)
        {
            m_fBombTime += Time.deltaTime;
            float fMove = Mathf.Abs(m_vOffSetBase.y - transform.localPosition.y);
            fMove -= Time.deltaTime * m_fShakeDecrease;
            if (0f > fMove)
            {
                fMove = 0f;
            }
            if (m_vOffSetBase.y < transform.localPosition.y)
            {
                fMove *= -1f;
            }
            Vector3 vOffSetBase = m_vOffSetBase;
            vOffSetBase.y += fMove;
            transform.localPosition = vOffSetBase;
            if (m_fShakeTime < m_fBombTime)
            {
                transform.localPosition = m_vOffSetBase;
                m_bShake = false;
                m_bShakeColor = false;
            }
        }
    }

    private void EmptyReload()
    {
        m_objReload.animation.Play();
        audio.clip = sndReload;
        audio.Play();
    }

    public void BlitTime()
    {
        // Starts only when the time scale is at least 1, not while paused or slowed. It spends a
        // charge without checking the count; PressBlitTime does that check.
        if (!(1f > Time.timeScale))
        {
            audio.clip = sndBlitTime;
            audio.Play();
            m_bBlitTime = true;
            GameManager.instance.SetBlitTime(true);
            m_fBulletTime = 0f;
            m_iBlitTime--;
            SetBlitTime(m_iBlitTime);
            m_sZombieManager.SetBlitItem(true);
        }
    }

    /// <summary>
    /// Both branches add the same 0.06 offset. A nonzero iShake sets the decay to 0.0001 per
    /// second, so the offset barely shrinks and the view keeps alternating for the full 0.5
    /// seconds.
    /// </summary>
    public void BossUltraBigShake(int iShake = 0)
    {
        m_bShake = true;
        m_fShakeTime = 0.5f;
        Vector3 vOffSetBase = m_vOffSetBase;
        if (iShake == 0)
        {
            vOffSetBase.y += BOSSSHAKE_MOVE;
            m_fShakeDecrease = BOMB_MOVE_DECREASE;
        }
        else
        {
            vOffSetBase.y += BOSSSHAKE_MOVE;
            m_fShakeDecrease = 0.0001f;
        }
        transform.localPosition = vOffSetBase;
        m_fBombTime = 0f;
    }

    /// <summary>
    /// As every other shake, this restarts m_fBombTime, so the quake lasts its full second.
    /// </summary>
    public void QuakeShake()
    {
        m_bShake = true;
        m_fShakeTime = 1f;
        Vector3 vOffSetBase = m_vOffSetBase;
        vOffSetBase.y += 0.05f;
        // At 0.07 per second, the 0.05 offset reaches zero after about 0.71 seconds; the 1-second
        // end then snaps the view to rest.
        m_fShakeDecrease = 0.07f;
        transform.localPosition = vOffSetBase;
        m_fBombTime = 0f;
    }

    /// <summary>
    /// Same values as BombShake.
    /// </summary>
    private void ZombieBombShake()
    {
        m_bShake = true;
        Vector3 vOffSetBase = m_vOffSetBase;
        vOffSetBase.y += BOMB_MOVE;
        transform.localPosition = vOffSetBase;
        m_fShakeTime = 0.5f;
        m_fShakeDecrease = BOMB_MOVE_DECREASE;
        m_fBombTime = 0f;
    }

    public void BombShake()
    {
        m_bShake = true;
        Vector3 vOffSetBase = m_vOffSetBase;
        vOffSetBase.y += BOMB_MOVE;
        transform.localPosition = vOffSetBase;
        m_fShakeTime = 0.5f;
        m_fShakeDecrease = BOMB_MOVE_DECREASE;
        m_fBombTime = 0f;
    }

    /// <summary>
    /// Spends a bomb without checking the count; PressBomb only calls this when at least one is
    /// left.
    /// </summary>
    public void Bomb()
    {
        m_iBomb--;
        SetBomb(m_iBomb);
        m_sZombieManager.Bomb();
        if (m_bVibration)
        {
            iPhoneUtils.Vibrate();
        }
        BombShake();
        SoundBomb();
    }

    public void SoundBomb()
    {
        audio.clip = m_sndBomb;
        audio.Play();
    }

    private void KeyMove(float fTime)
    {
        bool bMove = false;
        Vector3 vMove = Vector3.zero;
        float fSpeed = sensitivity * 2f;
        Vector3 a = transform.localEulerAngles;
        Vector3 b = transform.localEulerAngles + vMove;
        float fLerp = fTime;
        // Hell gate mode scales the step by GameSetting's HELLGATE_INPUTMOVE.
        if (ZombieManagerScript.GameMode == GAMEMODE.GAME_HELLGATE)
        {
            fLerp *= GameSetting.instance.HELLGATE_INPUTMOVE;
        }
        // vMove is always zero and bMove is always false, so this Lerp keeps the angles as they
        // are and the clamp below never runs. Only the auto-center or right-mouse return moves the
        // view.
        a = Vector3.Lerp(transform.localEulerAngles, b, fLerp);
        if (bMove)
        {
            if (180f > transform.localEulerAngles.x && 6.8f < transform.localEulerAngles.x)
            {
                a.x = 6.8f;
            }
            if (180f < transform.localEulerAngles.x && 353.2f > transform.localEulerAngles.x)
            {
                a.x = 353.2f;
            }
            if (180f > transform.localEulerAngles.y && 12.1f < transform.localEulerAngles.y)
            {
                a.y = 12.1f;
            }
            if (180f < transform.localEulerAngles.y && 347.9f > transform.localEulerAngles.y)
            {
                a.y = 347.9f;
            }
        }
        transform.localEulerAngles = a;
        // Components above 180 use 360 as the target, so Lerp takes the short way back: a yaw of
        // 350 moves toward 360 rather than down through 180.
        if ((!bMove && isAutoCenter) || Input.GetMouseButton(1))
        {
            Vector3 vCenter = Vector3.zero;
            if (180f < transform.localEulerAngles.y)
            {
                vCenter.y = 360f;
            }
            if (180f < transform.localEulerAngles.x)
            {
                vCenter.x = 360f;
            }
            transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, vCenter, 5f * fLerp);
        }
    }

    private void SetPopUp()
    {
        Play();
    }

    /// <summary>
    /// Fully stops play: disables this component, saves the time scale, sets it to 0 and sets
    /// m_bPause. The counts are written to GameManager so the store sees them. The switch picks the
    /// store popup path, and the ternary default covers any other item. The popup gets the UI
    /// camera and this object; Play or PurchasePlay resumes.
    /// </summary>
    private void BuyItem(ITEM eITEM)
    {
        SetScript(sw: false);
        InGamePause();
        Time.timeScale = 0f;
        m_bPause = true;
        GameManager.instance.Grenade = m_iBomb;
        GameManager.instance.BlitTime = m_iBlitTime;
        string path = ((eITEM == ITEM.ITEM_BULLETTIME) ? "Common/Popup/StorePopup_BulletTime" : "Common/Popup/StorePopup_Grenade");
        switch (eITEM)
        {
            case ITEM.ITEM_BULLETTIME:
                path = "Common/Popup/StorePopup_BulletTime";
                break;
            case ITEM.ITEM_GRENADE:
                path = "Common/Popup/StorePopup_Grenade";
                break;
            case ITEM.ITEM_GP:
                path = "Common/Popup/StorePopup_Gp";
                break;
        }
        GameObject objPopup = (GameObject)Instantiate(Resources.Load(path));
        objPopup.transform.parent = UiCamera.transform;
        objPopup.transform.localPosition = new Vector3(0f, 0f, 20f);
        objPopup.SendMessage("SetCamera", UiCamera);
        objPopup.SendMessage("SetControl", gameObject);
    }

    private void PressBomb()
    {
        if (0 < m_iBomb)
        {
            Bomb();
        }
        else
        {
            BuyItem(ITEM.ITEM_GRENADE);
        }
    }

    /// <summary>
    /// Presses during active bullet time are ignored; with no charges left, the bullet-time store
    /// opens.
    /// </summary>
    private void PressBlitTime()
    {
        if (!m_bBlitTime)
        {
            if (0 < m_iBlitTime)
            {
                BlitTime();
            }
            else
            {
                BuyItem(ITEM.ITEM_BULLETTIME);
            }
        }
    }

    /// <summary>
    /// The price index is the count before it advances, capped at 4. Example: first press costs
    /// 1000, the count becomes 1, and the label shows 2000; at count 4 every press costs and shows
    /// 16000. In hell gate mode, reaching the cap sends DestroyHp to the UI. When Gp is short, the
    /// Gp store opens.
    /// </summary>
    private void PressHp()
    {
        if (ZombieManagerScript.GameMode == GAMEMODE.GAME_HELLGATE && m_iCurrentRecoveryHp == 4)
        {
            UiCamera.SendMessage("DestroyHp");
        }
        int iPriceIndex = m_iCurrentRecoveryHp;
        if (4 <= m_iCurrentRecoveryHp)
        {
            iPriceIndex = 4;
        }
        else
        {
            m_iCurrentRecoveryHp++;
        }
        if (m_arrRecoveryHp[iPriceIndex] <= GameManager.instance.Gp)
        {
            audio.clip = sndRecoveryHp;
            audio.Play();
            GameManager.instance.Gp -= m_arrRecoveryHp[iPriceIndex];
            m_tRecoveryBuy.text = m_arrRecoveryHp[m_iCurrentRecoveryHp].ToString();
            myGun.SendMessage("UpHp");
            UiCamera.SendMessage("RecoveryHpAniStart");
        }
        else
        {
            BuyItem(ITEM.ITEM_GP);
        }
    }

    /// <summary>
    /// Used by the pause button and Escape: plays the button sound, opens the pause menu and stops
    /// any firing.
    /// </summary>
    private void Quit()
    {
        audio.clip = sndButton_Ok;
        audio.Play();
        Pause();
        m_sGunScript.EndFire();
    }

    /// <summary>
    /// Integer division halves the screen width, e.g. 1080 gives 540. Left-handers look with the
    /// right half and others with the left half; a touch exactly at the midpoint counts as neither.
    /// </summary>
    private bool IsMove(float fXpos)
    {
        if (m_bLeftHandler)
        {
            if (Screen.width / 2 < fXpos)
            {
                return true;
            }
        }
        else if (Screen.width / 2 > fXpos)
        {
            return true;
        }
        return false;
    }

    private void UpdateAmazon()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Quit();
            return;
        }
        if (Input.acceleration.z < -1.5f || Input.acceleration.z > 1.5f || Input.acceleration.y < -1.5f || Input.acceleration.y > 1.5f)
        {
            m_sGunScript.Reload();
        }
        float inputTime = GameManager.instance.GetInputTime();
        float fLerp = inputTime;
        if (ZombieManagerScript.GameMode == GAMEMODE.GAME_HELLGATE)
        {
            fLerp *= GameSetting.instance.HELLGATE_INPUTMOVE;
        }
        bool bMove = false;
        if (0 < Input.touchCount)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.phase == TouchPhase.Began)
                {
                    Vector3 val = touch.position;
                    Ray ray = UiCamera.ScreenPointToRay(val);
                    RaycastHit hitInfo;
                    if (Physics.Raycast(ray, out hitInfo))
                    {
                        if ("pause" == hitInfo.collider.gameObject.name)
                        {
                            Quit();
                            break;
                        }
                        if ("reload" == hitInfo.collider.gameObject.name)
                        {
                            m_sGunScript.Reload();
                            break;
                        }
                        if ("BlitTime" == hitInfo.collider.gameObject.name)
                        {
                            PressBlitTime();
                        }
                        if ("Bomb" == hitInfo.collider.gameObject.name)
                        {
                            PressBomb();
                        }
                        continue;
                    }
                    if (IsMove(touch.position.x))
                    {
                        m_iTouchId_Move = touch.fingerId;
                        m_vPrePos = touch.position;
                        continue;
                    }
                    m_sGunScript.StartFire(FireRateMode.AUTO_SHOT);
                    m_iTouchId_FIre = touch.fingerId;
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    if (IsMove(touch.position.x))
                    {
                        m_vPrePos = touch.position;
                    }
                    else
                    {
                        m_sGunScript.EndFire();
                    }
                }
                if (touch.phase != TouchPhase.Moved && touch.phase != TouchPhase.Stationary)
                {
                    continue;
                }
                if (!IsMove(touch.position.x))
                {
                    continue;
                }
                bMove = true;
                Vector2 vDelta = touch.deltaPosition;
                float fMoveX = vDelta.x * sensitivity;
                fMoveX *= -1f;
                float fMoveY = vDelta.y * sensitivity;
                fMoveY *= -1f;
                Vector3 localEulerAngles = transform.localEulerAngles + new Vector3(fMoveY, 0f - fMoveX, 0f);
                transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, localEulerAngles, fLerp);
                localEulerAngles = transform.localEulerAngles;
                if (180f > transform.localEulerAngles.x && 6.8f < transform.localEulerAngles.x)
                {
                    localEulerAngles.x = 6.8f;
                }
                if (180f < transform.localEulerAngles.x && 353.2f > transform.localEulerAngles.x)
                {
                    localEulerAngles.x = 353.2f;
                }
                if (180f > transform.localEulerAngles.y && 12.1f < transform.localEulerAngles.y)
                {
                    localEulerAngles.y = 12.1f;
                }
                if (180f < transform.localEulerAngles.y && 347.9f > transform.localEulerAngles.y)
                {
                    localEulerAngles.y = 347.9f;
                }
                transform.localEulerAngles = localEulerAngles;
            }
        }
    }

    /// <summary>
    /// Escape, which is the Android back button, opens the pause menu. Shaking the device past ±1.5
    /// g on y or z reloads.
    /// </summary>
    private void UpdateIphone()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Quit();
            return;
        }
        if (Input.acceleration.z < -1.5f || Input.acceleration.z > 1.5f || Input.acceleration.y < -1.5f || Input.acceleration.y > 1.5f)
        {
            m_sGunScript.Reload();
        }
        float inputTime = GameManager.instance.GetInputTime();
        float t = inputTime;
        if (ZombieManagerScript.GameMode == GAMEMODE.GAME_HELLGATE)
        {
            t *= GameSetting.instance.HELLGATE_INPUTMOVE;
        }
        bool bMove = false;
        if (0 < Input.touchCount)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.phase == TouchPhase.Began)
                {
                    Vector3 val = touch.position;
                    Ray ray = UiCamera.ScreenPointToRay(val);
                    RaycastHit hitInfo;
                    // The UI camera's raycast is matched by collider object name. Pause and reload
                    // break out of the touch loop, so later touches in that frame are skipped;
                    // other UI hits go on to the next touch and never fire or look.
                    if (Physics.Raycast(ray, out hitInfo))
                    {
                        if ("pause" == hitInfo.collider.gameObject.name)
                        {
                            Quit();
                            break;
                        }
                        if ("reload" == hitInfo.collider.gameObject.name)
                        {
                            m_sGunScript.Reload();
                            break;
                        }
                        if ("BlitTime" == hitInfo.collider.gameObject.name)
                        {
                            PressBlitTime();
                        }
                        if ("Bomb" == hitInfo.collider.gameObject.name)
                        {
                            PressBomb();
                        }
                        if ("ItemHP" == hitInfo.collider.gameObject.name)
                        {
                            PressHp();
                        }
                        continue;
                    }
                    // Left-handers fire with the left half and look with the right; right-handers
                    // the reverse. A touch exactly at the midpoint neither fires nor looks.
                    if (m_bLeftHandler)
                    {
                        if (Screen.width / 2 > touch.position.x)
                        {
                            m_sGunScript.StartFire(FireRateMode.AUTO_SHOT);
                            m_iTouchId_FIre = touch.fingerId;
                        }
                        if (Screen.width / 2 < touch.position.x)
                        {
                            m_iTouchId_Move = touch.fingerId;
                            m_vPrePos = touch.position;
                        }
                    }
                    else
                    {
                        if (Screen.width / 2 < touch.position.x)
                        {
                            m_sGunScript.StartFire(FireRateMode.AUTO_SHOT);
                            m_iTouchId_FIre = touch.fingerId;
                        }
                        if (Screen.width / 2 > touch.position.x)
                        {
                            m_iTouchId_Move = touch.fingerId;
                            m_vPrePos = touch.position;
                        }
                    }
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    // The fire id is checked first, so ending that finger always stops firing.
                    if (m_iTouchId_FIre == touch.fingerId)
                    {
                        m_sGunScript.EndFire();
                    }
                    else if (m_iTouchId_Move == touch.fingerId)
                    {
                        m_vPrePos = touch.position;
                    }
                }
                if ((touch.phase != TouchPhase.Moved && touch.phase != TouchPhase.Stationary) || m_iTouchId_Move != touch.fingerId)
                {
                    continue;
                }
                // A drag of (dx, dy) pixels targets (-dy·s, +dx·s) degrees of pitch and yaw, so
                // dragging right turns right and dragging up looks up. The Lerp applies only
                // fraction t of that step.
                bMove = true;
                Vector2 vDelta = touch.deltaPosition;
                float fMoveX = vDelta.x * sensitivity;
                fMoveX *= -1f;
                float fMoveY = vDelta.y * sensitivity;
                fMoveY *= -1f;
                Vector3 localEulerAngles = transform.localEulerAngles + new Vector3(fMoveY, 0f - fMoveX, 0f);
                transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, localEulerAngles, t);
                localEulerAngles = transform.localEulerAngles;
                // Angles here lie in 0..360. Values between a limit and 180 are pulled to the
                // nearest limit: a pitch of 10 becomes 6.8, and a yaw of 300 becomes 347.9.
                if (180f > transform.localEulerAngles.x && 6.8f < transform.localEulerAngles.x)
                {
                    localEulerAngles.x = 6.8f;
                }
                if (180f < transform.localEulerAngles.x && 353.2f > transform.localEulerAngles.x)
                {
                    localEulerAngles.x = 353.2f;
                }
                if (180f > transform.localEulerAngles.y && 12.1f < transform.localEulerAngles.y)
                {
                    localEulerAngles.y = 12.1f;
                }
                if (180f < transform.localEulerAngles.y && 347.9f > transform.localEulerAngles.y)
                {
                    localEulerAngles.y = 347.9f;
                }
                transform.localEulerAngles = localEulerAngles;
            }
        }
    }

    private void UpdateKeyBoard()
    {
        float inputTime = GameManager.instance.GetInputTime();
        if (Input.GetKeyDown(KeyCode.K))
        {
            myGun.SendMessage("StartFire", FireRateMode.AUTO_SHOT);
        }
        else if (Input.GetKeyUp(KeyCode.K))
        {
            myGun.SendMessage("EndFire");
        }
        if (Input.GetKeyDown(KeyCode.P))
        {
            Pause();
            m_sGunScript.EndFire();
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            myGun.SendMessage("Reload");
        }
        if (Input.GetKeyDown(KeyCode.I))
        {
            PressHp();
        }
        if (Input.GetKeyDown(KeyCode.V))
        {
            PressBlitTime();
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            PressBomb();
        }
        KeyMove(inputTime);
    }

    /// <summary>
    /// Not used in the tutorial or the option notice. During a store pause the flag is only
    /// cleared. Going to the background sets it, and coming back opens the pause menu. Pause
    /// overwrites m_fPreTime through InGamePause, so the earlier value is saved and put back.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (!ZombieManagerScript.STAGE_TUTORIAL && !ZombieManagerScript.STAGE_OPTION_NOTI)
        {
            if (m_bPause)
            {
                m_bOnApplicationPause = false;
            }
            else if (pause)
            {
                m_bOnApplicationPause = true;
            }
            else if (m_bOnApplicationPause)
            {
                float preTime = m_fPreTime;
                Pause();
                m_bOnApplicationPause = false;
                m_fPreTime = preTime;
            }
        }
    }
}
