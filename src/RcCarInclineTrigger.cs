/*
 * Shows a "Create Ramp" button while a collider is inside this trigger. After ten balloon pops
 * have been counted, a click spawns a ramp and a particle effect at a fixed spot under this
 * object's parent. Balloon pops arrive through the messenger, and the tenth one also sets the
 * RampSplorb player pref if it is missing. After spawning, the component unsubscribes and disables
 * itself, so OnGUI no longer draws the button.
 */
using UnityEngine;

public class RcCarInclineTrigger : MonoBehaviour{

    private bool m_ShowGui;
    private int m_BalloonPopCount;
    private string m_ButtonText = "Create Ramp";
    private AvatarCamera m_MainCamera;

    void Awake()
    {
        AddListeners();
        m_BalloonPopCount = 0;

		m_MainCamera = GameObject.Find("Main Camera").GetComponent<AvatarCamera>();
        m_ShowGui = false;
    }
    
    void AddListeners()
    {
        Messenger.AddListener("P429SceneUnload", OnRemoveListeners);
        Messenger<int>.AddListener("RcCarBalloonPop", OnBalloonPop);
    }
    void OnRemoveListeners()
    {
        Messenger.RemoveListener("P429SceneUnload", OnRemoveListeners);
        Messenger<int>.RemoveListener("RcCarBalloonPop", OnBalloonPop);
    }

    void OnBalloonPop(int pPointValue)
    {
        m_BalloonPopCount++;

        // The key check means the log and the pref write happen only while the key is absent. The
        // button still depends on the local count.
        if (m_BalloonPopCount == 10 && 
			PlayerPrefs.HasKey("RampSplorb") == false)
        {
			Debug.Log("Ramp Splorb complete");
			PlayerPrefs.SetInt("RampSplorb", 1);
		}
    }
    
    void OnTriggerEnter(Collider pCollider)
    {
        m_ShowGui = true;
    }

    void OnTriggerExit(Collider pCollider)
    {
        m_ShowGui = false;
    }

    void OnGUI()
    {
        if (m_ShowGui)
        {
            float screenWidth = Screen.width;
            float screenHeight = Screen.height;
            float buttonWidth = 160f;

            // The button is centred horizontally and sits 40 pixels above the bottom edge. On a
            // 1024-wide screen its left edge is (1024 - 160) / 2 = 432.
            Rect buttonPosition = new Rect((screenWidth - buttonWidth) / 2, screenHeight - 40, buttonWidth, 20);

            // GUI.Button is evaluated first, so the button is drawn and clickable below ten pops
            // as well; those clicks do nothing.
            if (GUI.Button(buttonPosition, m_ButtonText) && m_BalloonPopCount >= 10)
            {
                m_ShowGui = false;
                
                Vector3 summonLoc = new Vector3(33.04565f, 0, 74.04218f);
             
				GameObject ramp = Instantiate(Resources.Load("RcCarGame/SummonedInclineRamp"), summonLoc, Quaternion.Euler(Vector3.zero)) as GameObject;
                ramp.name = "InclineRamp";
                // The ramp and the particles are parented to this trigger's parent, so they sit
                // beside the trigger in the hierarchy.
                ramp.transform.parent = transform.parent;
                ramp.transform.localScale = new Vector3(82f, 82f, 82f);


                GameObject splorb = Instantiate(Resources.Load("RollWheel/SplorbParticle"), summonLoc, Quaternion.Euler(Vector3.zero)) as GameObject;
                splorb.name = "SplorbParticle";
                splorb.transform.parent = transform.parent;
                splorb.transform.localScale = new Vector3(20f, 20f, 20f);

                OnRemoveListeners();
                enabled = false;
            }
        }
    }
}
