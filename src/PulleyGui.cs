/*
 * Runs the pulley minigame. Enabling it places the player, freezes its controller, switches to the
 * pulley camera, hides the other GUIs and registers Messenger listeners; disabling reverses this,
 * broadcasts the game's end and plays a lose clip if the rope was never found. Each OnGUI frame
 * draws the panel, cart icons, two sliders that move the pulley top on local Z and the frame on
 * local X, and lift and exit buttons, which external devices can also drive through Messenger
 * events. Lifting needs the rope and runs a coroutine that lowers and raises the magnet and may
 * count a pickup.
 */
using System.Collections;
using UnityEngine;

public partial class PulleyGui : MonoBehaviour
{
    #region Public Variables
    public Texture m_LockTexture;
    #endregion

    #region Private Variables

    //Lock 
    private const float LOCK_WIDTH = 128.0f;
    private const float LOCK_HEIGHT = 128.0f;
    private Vector2 m_LockPos;

    // Background
    private const float BG_WIDTH = 258.0f;
    private const float BG_HEIGHT = 613.0f;
    public Texture m_BackgroundTexture;
    private Vector2 m_BackgroundPos;

    // Background Sliders
    private const float BG_SLIDERS_WIDTH = 149.0f;
    private const float BG_SLIDERS_HEIGHT = 454.0f;
    public Texture m_BgSliders;
    private Vector2 m_BgSlidersPos;

    // Cart
    private const float CART_WIDTH = 80.0f;
    private const float CART_HEIGHT = 56.0f;
    public Texture m_CartEmpty;
    public Texture m_CartHalfEmpty;
    public Texture m_CartFull;
    private Vector2 m_CartTopPos;
    private Vector2 m_CartMiddlePos;
    private Vector2 m_CartBottomPos;
    private Texture m_CartTopTexture;
    private Texture m_CartMiddleTexture;
    private Texture m_CartBottomTexture;

    // Left Slider
    private const float LEFT_SLIDER_WIDTH = 37.0f;

    // Right Slider
    private const float RIGHT_SLIDER_WIDTH = 42.0f;
    private const float SLIDER_HEIGHT = 208.0f;
    public GUIStyle m_LeftSliderStyleEnabled;
    public GUIStyle m_RightSliderStyleEnabled;
    public GUIStyle m_ThumbStyleEnabled;
    private Vector2 m_LeftSliderPos;
    private Vector2 m_RightSliderPos;

    // Play
    private const float PLAY_BUTTON_WIDTH = 158.0f;
    private const float PLAY_BUTTON_HEIGHT = 71.0f;
    public GUIStyle m_PlayStyle;
    private Vector2 m_PlayButtonPos;

    // Exit
    private const float EXIT_BUTTON_WIDTH = 92.0f;
    private const float EXIT_BUTTON_HEIGHT = 93.0f;
    public GUIStyle m_ExitStyle;
    private Vector2 m_ExitButtonPos;

    private GameObject m_MainCamera;
    /// <summary>
    /// Found on the first OnEnable, not in Awake, and reused afterwards along with the controller,
    /// instantiator and added audio source.
    /// </summary>
    private GameObject m_Player;
    private ThirdPersonController m_Controller;

    private GameObject m_PulleyGameCamera;
    private Transform m_LeftRightPulleyTrans;
    private Transform m_TowardAwayFrameTrans;
    private GameObject m_Magnet;
    /// <summary>
    /// Set by a "PulleyAddObject" message and reset only in OnEnable; LowerPulley reads it after
    /// starting the Up animation to decide whether an item was caught.
    /// </summary>
    private bool m_MagnetIsActive;

    /// <summary>
    /// Gates all drawing in OnGUI: false from Awake until OnEnable, and while the magnet animation
    /// runs.
    /// </summary>
    private bool m_GuiEnabled;
    private bool m_PulleyIsUp;
    private bool m_PulleyIsAway;

    /// <summary>
    /// Current slider values, in the same local units as the transforms they drive.
    /// </summary>
    private float m_PositionZ;
    private float m_PositionX;

    float m_ZPosDiff = 16.051443f;//3.287024 - (-12.76442f);
    float m_XPosDiff = 21.871658f;//11.62186f - (-10.2498f);

    /// <summary>
    /// Local Z limits of the pulley top; the left slider and ExternalMoveZSlider both clamp to
    /// these.
    /// </summary>
    private const float LEFT_RIGHT_MIN = -12.76442f;
    private const float LEFT_RIGHT_MAX = 3.287024f;
    /// <summary>
    /// Local X limits of the frame, used by the right slider and ExternalMoveXSlider; their span
    /// equals m_XPosDiff.
    /// </summary>
    private const float TOWARD_AWAY_MIN = -10.2498f;
    private const float TOWARD_AWAY_MAX = 11.62186f;

    private MainGui m_MainGui;
    private SplorbsGui m_SplorbsGui;
    private Zone2SplorbProgress m_ProgressGui;
    private SplorbItemInstantiator m_SplorbInstantiator;
    /// <summary>
    /// Kept across enables, so the cart icons and the count broadcast in OnEnable carry over
    /// between sessions while this component lives.
    /// </summary>
    private int m_ItemsPickedUpCount;
    private bool m_RopeIsFound;
    private AudioSource m_FeedbackAudioSource;
    public AudioClip m_WinAudio;
    public AudioClip m_LoseAudio1;
    public AudioClip m_LoseAudio2;

    MinigameActivityMonitor m_ActivityMonitor;
    #endregion

    #region Unity Methods

    void Awake()
    {
        // All three cart icons start empty; LowerPulley fills them as pickups are counted.
        m_CartTopTexture = m_CartEmpty;
        m_CartMiddleTexture = m_CartEmpty;
        m_CartBottomTexture = m_CartEmpty;

        m_ItemsPickedUpCount = 0;
        m_GuiEnabled = false;
        m_ProgressGui = GameObject.Find("/Main GUI").GetComponent<Zone2SplorbProgress>();

        m_MainCamera = GameObject.Find("/Main Camera");
        m_PulleyGameCamera = GameObject.Find("/PulleyGame/Camera");

        m_LeftRightPulleyTrans = GameObject.Find("/PulleyGame/Pulley_Frame/pulleyBigTop").transform;
        m_TowardAwayFrameTrans = GameObject.Find("/PulleyGame/Pulley_Frame").transform;
        m_Magnet = GameObject.Find("/PulleyGame/Pulley_Frame/pulleyBigTop/MagnetPositioner/Magnet");

        if (m_LeftRightPulleyTrans == null)
        {
            Debug.Log("Unable to locate game object /PulleyGame/Pulley_Frame/pulleyBigTop");
        }
        if (m_TowardAwayFrameTrans == null)
        {
            Debug.Log("Unable to locate game object /PulleyGame/Pulley_Frame");
        }
        if (m_Magnet == null)
        {
            Debug.Log("Unable to locate game object /PulleyGame/Pulley_Frame/pulleyBigTop/MagnetPositioner/Magnet");
        }

        // Slider values start at the scene's current positions, so the first frame moves nothing.
        m_PositionZ = m_LeftRightPulleyTrans.localPosition.z;
        m_PositionX = m_TowardAwayFrameTrans.localPosition.x;

        Debug.Log("starting z: " + m_PositionZ);

        m_MainGui = GameObject.Find("/Main GUI").GetComponent<MainGui>();
        if (m_MainGui == null)
        {
            Debug.Log("Main GUI not found!");
        }
        m_SplorbsGui = GameObject.Find("/Main GUI").GetComponent<SplorbsGui>();

        if (m_ProgressGui == null)
        {
            Debug.Log("ProgressGui not found");
        }

        m_RopeIsFound = false;
        // A stored rope key marks the rope as already collected: grant achievement (4, 4), hide
        // the rope in the scene and unlock lifting.
        if (PlayerPrefs.HasKey("PulleyHoistingRope"))
        {

            PlayerData.AddAchievement(new AchievementResponse(4, 4));
            GameObject rope = GameObject.Find("/PulleyGame/HoistingRope");
            rope.SetActiveRecursively(false);
            m_RopeIsFound = true;
        }

        m_ActivityMonitor = GameObject.Find("/ActivityMonitor").GetComponent<MinigameActivityMonitor>();
    }

    public void OnEnable()
    {
        // Guarding on m_Player makes these lookups run once and keeps AddComponent from adding
        // another AudioSource on each enable.
        if (m_Player == null)
        {
            m_Player = GameObject.Find("/Player");
            m_Controller = m_Player.GetComponent<ThirdPersonController>();
            m_SplorbInstantiator = m_Player.GetComponent<SplorbItemInstantiator>();
            m_FeedbackAudioSource = m_Player.AddComponent<AudioSource>();
        }

        // EnablePulleyCamera uses m_Controller, so it has to run after the lookups above.
        AddListeners();
        SetButtonPositions();
        EnablePulleyCamera();

        // if the rope is being carried
        if (PlayerPrefs.HasKey("PulleyHoistingRope"))
        {
            // Awake checked the key only once; this picks up a key stored since then.
            m_RopeIsFound = true;
        }

        m_GuiEnabled = true;
        m_MagnetIsActive = false;
        m_SplorbInstantiator.enabled = false;
        m_MainGui.enabled = false;
        m_SplorbsGui.enabled = false;
        m_ProgressGui.enabled = false;
        m_ActivityMonitor.enabled = false;

        // Reports the cart load carried over from earlier sessions so listeners can sync with it.
        Messenger<int>.Invoke("PulleyGameCartLoadCount", m_ItemsPickedUpCount);
    }

    private void OnDisable()
    {
        // Listeners come off before MINI_GAME_END is sent; otherwise ExitReceivedFromExternal
        // would hear this game's own message and set enabled to false again from inside OnDisable.
        OnRemoveListeners();

        Messenger<string>.Invoke("MINI_GAME_END", "MINI_GAME_ID_PULLEY");

        // Leaving without the rope key counts as a loss; the clip depends on whether the magazine
        // key is stored.
        if (!PlayerPrefs.HasKey("PulleyHoistingRope"))
        {

            if (!PlayerPrefs.HasKey("PulleyMagazineScanned"))
            {
                m_FeedbackAudioSource.clip = m_LoseAudio1;
            }
            else
            {
                m_FeedbackAudioSource.clip = m_LoseAudio2;
            }
            m_FeedbackAudioSource.Play();
        }

        // Restores everything OnEnable and EnablePulleyCamera switched off.
        m_Player.SetActiveRecursively(true);
        m_PulleyGameCamera.camera.enabled = false;
        m_MainCamera.camera.enabled = true;
        m_Controller.enabled = true;
        m_SplorbInstantiator.enabled = true;
        m_ActivityMonitor.enabled = true;
        m_MainGui.enabled = true;
        m_SplorbsGui.enabled = true;
        m_ProgressGui.enabled = true;
    }

    void OnGUI()
    {
        if (m_GuiEnabled)
        {
            DisplayButtons();
        }
    }
    #endregion

    #region Unity Methods - Utility

    private void DisplayButtons()
    {
        float tempValue; // placeholder for the comparison below, since these can update via unity or external device

        // Background
        Rect bgRect = new Rect(m_BackgroundPos.x, m_BackgroundPos.y, BG_WIDTH, BG_HEIGHT);
        GUI.DrawTexture(bgRect, m_BackgroundTexture);

        // Background - Sliders
        Rect bgSlidersRect = new Rect(m_BgSlidersPos.x, m_BgSlidersPos.y, BG_SLIDERS_WIDTH, BG_SLIDERS_HEIGHT);
        GUI.DrawTexture(bgSlidersRect, m_BgSliders);

        // Cart - Top
        Rect CartTopRect = new Rect(m_CartTopPos.x, m_CartTopPos.y, CART_WIDTH, CART_HEIGHT);
        GUI.DrawTexture(CartTopRect, m_CartTopTexture);

        // Cart - Middle
        Rect CartMiddleRect = new Rect(m_CartMiddlePos.x, m_CartMiddlePos.y, CART_WIDTH, CART_HEIGHT);
        GUI.DrawTexture(CartMiddleRect, m_CartMiddleTexture);

        // Cart - Bottom
        Rect CartBottomRect = new Rect(m_CartBottomPos.x, m_CartBottomPos.y, CART_WIDTH, CART_HEIGHT);
        GUI.DrawTexture(CartBottomRect, m_CartBottomTexture);

        // slider -left
        Rect leftSliderRect = new Rect(m_LeftSliderPos.x, m_LeftSliderPos.y, LEFT_SLIDER_WIDTH, SLIDER_HEIGHT);
        // Unity's VerticalSlider takes the top value before the bottom, so the minimum sits at the
        // top. Since the stored value is passed in each frame, positions set by external devices
        // also move the thumb, and the transform is written only when a drag changes the value.
        tempValue = GUI.VerticalSlider(leftSliderRect, m_PositionZ, LEFT_RIGHT_MIN, LEFT_RIGHT_MAX, m_LeftSliderStyleEnabled, m_ThumbStyleEnabled);
        if (tempValue != m_PositionZ)
        {
            m_PositionZ = tempValue;
            UpdateLeftRightPulley();
        }

        // slider - right
        Rect rightSliderRect = new Rect(m_RightSliderPos.x, m_RightSliderPos.y, RIGHT_SLIDER_WIDTH, SLIDER_HEIGHT);
        tempValue = GUI.VerticalSlider(rightSliderRect, m_PositionX, TOWARD_AWAY_MIN, TOWARD_AWAY_MAX, m_RightSliderStyleEnabled, m_ThumbStyleEnabled);
        if (tempValue != m_PositionX)
        {
            m_PositionX = tempValue;
            UpdateTowardAwayFrame();
        }

        // button - play
        Rect playRect = new Rect(m_PlayButtonPos.x, m_PlayButtonPos.y, PLAY_BUTTON_WIDTH, PLAY_BUTTON_HEIGHT);
        if (GUI.Button(playRect, "", m_PlayStyle))
        {
            OnLiftButtonClicked();
        }

        // button - exit
        Rect exitRect = new Rect(m_ExitButtonPos.x, m_ExitButtonPos.y, EXIT_BUTTON_WIDTH, EXIT_BUTTON_HEIGHT);
        if (GUI.Button(exitRect, "", m_ExitStyle))
        {
            OnExitButtonClicked();
        }

        // Drawn last so it covers the other controls until the rope is found; OnLiftButtonClicked,
        // not this texture, is what blocks lifting.
        if (!m_RopeIsFound)
        {
            Rect lockRect = new Rect(m_LockPos.x, m_LockPos.y, LOCK_WIDTH, LOCK_HEIGHT);
            GUI.DrawTexture(lockRect, m_LockTexture);
        }
    }

    private void UpdateTowardAwayFrame()
    {
        // Only X changes; Y and Z keep their current values.
        var origPos = m_TowardAwayFrameTrans.localPosition;
        m_TowardAwayFrameTrans.localPosition = new Vector3(m_PositionX, origPos.y, origPos.z);
    }

    private void UpdateLeftRightPulley()
    {
        var origPos = m_LeftRightPulleyTrans.localPosition;
        m_LeftRightPulleyTrans.localPosition = new Vector3(origPos.x, origPos.y, m_PositionZ);
    }

    // Coroutines

    IEnumerator LowerPulley()
    {

        // Hiding the GUI blocks slider and button input during the animation; OnLiftButtonClicked
        // already removed the external controls.
        m_GuiEnabled = false;

        m_Magnet.animation.Play("Down");
        // Up is played three seconds after Down, whatever the clip lengths.
        yield return new WaitForSeconds(3.0f);

        m_Magnet.animation.Play("Up");

        // wait for a bit if there will be an item to pickup
        if (m_MagnetIsActive)
        {
            // Half a second into Up a catch is counted and ReleaseItemIntoCart is started without
            // waiting for it. Unlike a miss, this branch leaves m_GuiEnabled false and the
            // controller listeners removed.
            yield return new WaitForSeconds(0.5f);
            m_ItemsPickedUpCount++;
            StartCoroutine(ReleaseItemIntoCart());

            // Each pickup fills half an icon, bottom first: 1 half-fills the bottom, 2 fills it, 3
            // and 4 do the middle, 5 and 6 the top; counts above 6 change no icon.
            switch (m_ItemsPickedUpCount)
            {
                case 1:
                    m_CartBottomTexture = m_CartHalfEmpty;
                    break;
                case 2:
                    m_CartBottomTexture = m_CartFull;
                    break;
                case 3:
                    m_CartMiddleTexture = m_CartHalfEmpty;
                    break;
                case 4:
                    m_CartMiddleTexture = m_CartFull;
                    break;
                case 5:
                    m_CartTopTexture = m_CartHalfEmpty;
                    break;
                case 6:
                    m_CartTopTexture = m_CartFull;
                    break;
            }

        }
        else
        {
            // On a miss the GUI and external controls return two seconds after Up starts.
            yield return new WaitForSeconds(2);
            m_GuiEnabled = true;
            AddControllerListeners();
        }
    }
    #endregion

    #region Button Callbacks
    private void OnExitButtonClicked()
    {
        // Exiting just disables the component; OnDisable does all the cleanup.
        this.enabled = false;
    }
    private void OnLiftButtonClicked()
    {
        // Without the rope nothing happens, whether the lift came from the button or from a
        // "PulleyGameLift" message.
        if (m_RopeIsFound)
        {
            // Controller listeners come off first so further lift or slider events cannot start a
            // second coroutine or move the pulley mid-animation.
            RemoveControllerListeners();
            StartCoroutine(LowerPulley());
        }
    }
    #endregion

    #region Event Callbacks

    void EnablePulleyCamera()
    {
        // disable player input
        m_Controller.SetSpeed(0);
        m_Controller.enabled = false;

        // Set the player in place
        m_Player.transform.position = new Vector3(13.81035f, 0, 2.857082f);
        m_Player.transform.rotation = Quaternion.Euler(new Vector3(0, 255.7473f, 0));


        m_MainCamera.camera.enabled = false;
        m_PulleyGameCamera.camera.enabled = true;
    }

    void AddListeners()
    {
        // "PulleyRemoveListeners" lets other objects detach this component's listeners without
        // disabling it.
        Messenger.AddListener("PulleyRemoveListeners", OnRemoveListeners);
        Messenger.AddListener("PulleyAddObject", OnAddObject);
        AddControllerListeners();
    }
    void OnRemoveListeners()
    {
        Messenger.RemoveListener("PulleyRemoveListeners", OnRemoveListeners);
        Messenger.RemoveListener("PulleyAddObject", OnAddObject);
        RemoveControllerListeners();
    }
    /// <summary>
    /// These four are removed during the lift animation and restored after a miss; the two
    /// registered in AddListeners stay for the whole session.
    /// </summary>
    private void AddControllerListeners()
    {
        Messenger.AddListener("PulleyGameLift", OnLiftButtonClicked);
        Messenger<int>.AddListener("PulleyGameXSlider", ExternalMoveXSlider);
        Messenger<int>.AddListener("PulleyGameZSlider", ExternalMoveZSlider);
        Messenger<string>.AddListener("MINI_GAME_END", ExitReceivedFromExternal);
    }
    private void RemoveControllerListeners()
    {
        Messenger.RemoveListener("PulleyGameLift", OnLiftButtonClicked);
        Messenger<int>.RemoveListener("PulleyGameXSlider", ExternalMoveXSlider);
        Messenger<int>.RemoveListener("PulleyGameZSlider", ExternalMoveZSlider);
        Messenger<string>.RemoveListener("MINI_GAME_END", ExitReceivedFromExternal);
    }

    void OnAddObject()
    {
        // Marks that the next lift catches an item; only OnEnable resets it.
        m_MagnetIsActive = true;
    }
    #endregion

    #region External Device Callbacks

    private void ExitReceivedFromExternal(string pGameName)
    {
        // MINI_GAME_END is shared by all minigames, so only this game's id closes it.
        if (pGameName.Equals("MINI_GAME_ID_PULLEY"))
        {
            OnExitButtonClicked();
        }
    }

    /// <summary>
    /// Maps a 0-100 device position onto the X range: 50 gives -10.2498 + 21.871658 * 0.5 =
    /// 0.686029, while 150 would give 22.5577, clamped to 11.62186, and negative input clamps to
    /// -10.2498.
    /// </summary>
    public void ExternalMoveXSlider(int pPosition)
    {
        Debug.Log("ExternalMoveXSlider");
        // Dividing by 100.0f keeps float division; dividing by 100 would truncate every value
        // below 100 to 0.
        float position = pPosition / 100.0f;
        float diff = m_XPosDiff * position;
        float newValue = TOWARD_AWAY_MIN + diff;
        m_PositionX = Mathf.Clamp(newValue, TOWARD_AWAY_MIN, TOWARD_AWAY_MAX);
        UpdateTowardAwayFrame();
    }

    /// <summary>
    /// Drives the Z axis, e.g. 25 gives -12.76442 + 16.051443 * 0.25 = -8.7516.
    /// </summary>
    public void ExternalMoveZSlider(int pPosition)
    {
        Debug.Log("ExternalMoveZSlider");
        float position = pPosition / 100.0f;
        float diff = m_ZPosDiff * position;
        float newValue = LEFT_RIGHT_MIN + diff;
        // Clamping holds out-of-range device input, such as 120 or -5, at the slider limits.
        m_PositionZ = Mathf.Clamp(newValue, LEFT_RIGHT_MIN, LEFT_RIGHT_MAX);
        UpdateLeftRightPulley();
    }
    #endregion

}
