/*
 * Lets the player repair the train once the wheel-and-axle splorb holds four items. Awake removes
 * the object unless achievement 2 of quest 4 is held and achievement 17 of quest 2 is not. When
 * the player enters the trigger with the splorb full, the component subscribes to card swipes and
 * shows a caption. A swipe of "Splorb 5" or Shift+5 starts FixAndRunTrain, which records the
 * repair, plays both animations and then destroys this component. Leaving the trigger unsubscribes
 * and hides the caption.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WheelAxleTrigger : MonoBehaviour
{
    bool m_GuiActive;
    AudioSource m_FeedbackAudioSource;
    SplorbItemInstantiator m_SplorbInstantiator;

    public AudioClip m_WinAudio;


    void Awake()
    {
        m_GuiActive = false;
        // FixAndRunTrain writes quest 2 achievement 17, so once the train is repaired the trigger
        // is gone on later loads.
        if ((!PlayerData.HasAchievement(4, 2)) || (PlayerData.HasAchievement(2, 17)))
        {
            GameObject.Destroy(gameObject);
        }
    }


    void Start()
    {
        GameObject player = GameObject.Find("/Player");
        m_FeedbackAudioSource = player.AddComponent<AudioSource>();
        m_SplorbInstantiator = player.GetComponent<SplorbItemInstantiator>();
    }


    void OnTriggerEnter(Collider pCollider)
    {
        if ((pCollider.name == "Player") && (WheelAxleSplorbFilled()))
        {
            Messenger<string, string>.AddListener("RfidCardSwiped", onRfidCardSwiped);
            m_GuiActive = true;
        }

        // The item instantiator is turned off on every entry, whatever collider enters, and
        // OnTriggerExit turns it back on.
        m_SplorbInstantiator.enabled = false;        
    }


    void OnTriggerExit(Collider pCollider)
    {
        if (pCollider.name == "Player")
        {
            Messenger<string, string>.RemoveListener("RfidCardSwiped", onRfidCardSwiped);
            m_GuiActive = false;
        }        

        m_SplorbInstantiator.enabled = true;        
    }


    void OnGUI()
    {
        if (m_GuiActive)
        {
            const float CAPTION_WIDTH = 120f;

            Event myevent = Event.current;
            // The caption is centred with a 10-pixel shift right and sits 40 pixels above the
            // bottom; on a 1024-wide screen x is (1024 - 120) / 2 + 10 = 462.
            Rect buttonRect = new Rect((Screen.width - CAPTION_WIDTH) / 2.0f + 10, Screen.height - 40, CAPTION_WIDTH, 20);


            GUI.Label(buttonRect, "Fix Train");

            // Keyboard shortcut, on its key-down only
            if (myevent.shift && myevent.keyCode == KeyCode.Alpha5 && myevent.type == EventType.KeyDown)
            {
                StartCoroutine(FixAndRunTrain());
            }
        }
    }
      

    void onRfidCardSwiped(string pRFID, string pTag)
    {
        Debug.Log("pRFID: " + pRFID + " " + pTag);

        // Any other card, or a swipe after the caption has closed, raises INVALID_SWIPE instead.
        if ((pRFID == "Splorb 5") && (m_GuiActive))
        {
            StartCoroutine(FixAndRunTrain());           
        }
        else
        {
            Messenger.Invoke("INVALID_SWIPE");
        }
    }


    bool WheelAxleSplorbFilled()
    {
        if (SplorbData.GetSplorbCount("WheelAxleSplorbList") == 4)
        {
            return true;
        }

        return false;
    }


    IEnumerator FixAndRunTrain()
    {
        // The listener is removed and the GUI closed first so a second swipe or Shift+5 during the
        // five-second animation cannot start the repair again.
        Messenger<string, string>.RemoveListener("RfidCardSwiped", onRfidCardSwiped);
        m_GuiActive = false;

        PlayerPrefs.SetInt("WheelAndAxleParts", 1);

        AchievementSaver save = AchievementSaver.Initialize();
        save.Write(2, 17);

        Messenger<string>.Invoke("SplorbItemScanned", "wheelGame");

        animation.Play("splorbed");

        yield return new WaitForSeconds(5f);


        animation.Play("Train_rolling_new");

        // It is turned back on here because Destroy(this) below removes the component, so its
        // OnTriggerExit no longer runs.
        m_SplorbInstantiator.enabled = true;
        m_FeedbackAudioSource.clip = m_WinAudio;
        m_FeedbackAudioSource.Play();

        Object.Destroy(this);
    }
}
