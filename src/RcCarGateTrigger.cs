/*
 * Opens a prize door once ten balloon pops have been counted, and cuts to a separate gate camera
 * while the door swings. If the player already holds Synapse achievement 4 at load, the door
 * simply opens. Awake subscribes to balloon pops and to scene unload, and the unload handler
 * removes both subscriptions. On the tenth pop a coroutine plays the door and camera animations,
 * sends a scan message, records the achievement, waits four seconds and then switches back to the
 * game camera.
 */
using UnityEngine;
using System.Collections;

public class RcCarGateTrigger : MonoBehaviour
{
    private int m_BalloonPopCount;
    private Camera m_GameCamera;
    private GameObject m_GateCamera;

    void Awake()
    {
        PlayerData.Initialize();
        AddListeners();

        m_BalloonPopCount = 0;

        m_GameCamera = GameObject.Find("/RC Car Game/Camera").camera;
        m_GateCamera = GameObject.Find("/Prize_door/CAM_Prize_door_opening");
        // The gate camera starts disabled so that the game camera renders until the tenth pop.
        m_GateCamera.GetComponent<Camera>().enabled = false;

        if (PlayerData.HasAchievement((int)CharacterEnum.Synapse, 4))
        {
            AutomaticallyOpenGate();
        }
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

        // The test uses equality, so the sequence starts only on the tenth pop. Later pops keep
        // raising the count and have no effect.
        if (m_BalloonPopCount == 10)
        {
            StartCoroutine(OpenGateAnimation());
        }
    }

    IEnumerator OpenGateAnimation()
    {
        EnableGateCamera();

        animation.Play("Door_swing_open");
        m_GateCamera.animation.Play("Prize_door_animation");
        
        Messenger<string>.Invoke("SplorbItemScanned", "rcGame");

        AchievementSaver saver = AchievementSaver.Initialize();
        saver.Write((int)CharacterEnum.Synapse, 4);
        
        yield return new WaitForSeconds(4f);

        DisableGateCamera();
    }
    
    void AutomaticallyOpenGate()
    {
         // Unsubscribing here means a tenth pop cannot replay the door animation or write the
         // achievement again.
         Messenger<int>.RemoveListener("RcCarBalloonPop", OnBalloonPop);
         animation.Play("Door_swing_open");
    }
    
    void EnableGateCamera()
    {
        m_GameCamera.enabled = false;
        m_GateCamera.camera.enabled = true;
    }

    void DisableGateCamera()
    {
        m_GateCamera.camera.enabled = false;
        m_GameCamera.enabled = true;
    }
}
