/*
 * Advances the pulley train one step per PulleyMoveTrain event and completes the puzzle on the
 * third. Awake destroys the object if achievement (4, 3) is already held. Otherwise Awake needs
 * the PulleyGui under /PulleyGame/Gui before it subscribes. Listeners are removed on
 * PulleyRemoveListeners or P429SceneUnload.
 */
using UnityEngine;

public class PulleyMoveTrain : MonoBehaviour {
	
	private int m_MoveCount;
	private PulleyGui m_Gui;
	
	void Awake() {
        if(PlayerData.HasAchievement(4, 3))
        {
            Destroy(gameObject);
        }
        else
        {
            m_Gui = GameObject.Find("/PulleyGame/Gui").GetComponent<PulleyGui>();
            if(m_Gui == null)
            {
                Debug.LogError("Could not locate the PulleyGui component!");
            }
            else
            {
                m_MoveCount = 0;
        
                AddListeners();
            }
        }
	}
	
	void AddListeners() {
		Messenger.AddListener("PulleyMoveTrain", OnMoveTrainForward);
		Messenger.AddListener("PulleyRemoveListeners", OnRemovePulleyListeners);
		Messenger.AddListener("P429SceneUnload", OnSceneUnload);
	}
	
	void RemoveListeners() {
		Messenger.RemoveListener("PulleyMoveTrain", OnMoveTrainForward);
		Messenger.RemoveListener("PulleyRemoveListeners", OnRemovePulleyListeners);
		Messenger.RemoveListener("P429SceneUnload", OnSceneUnload);
	}
	
	void OnSceneUnload() {
		RemoveListeners();
	}
	
	void OnMoveTrainForward() {
		// The counter starts at 0, so the first event plays Train Move 1, the second Train Move 2,
		// and the third Train Move 3.
		m_MoveCount++;
		
		animation.Play("Train Move " + m_MoveCount);
		
		// On the third move, saves the PulleyGears flag and achievement (4, 2), reports the
		// pulleyBigTop scan, opens it through Flash and disables the puzzle GUI.
		if( m_MoveCount == 3 ) {
			PlayerPrefs.SetInt( "PulleyGears", 1 );
			Messenger<string>.Invoke("SplorbItemScanned","pulleyBigTop");			
			AchievementSaver saver = AchievementSaver.Initialize();
			saver.Write( 4, 2 );
			Messenger.Invoke("MainGuiOsitClicked");
			FlashCommUtil.SendToFlash( "openSplorb", "pulleyBigTop" );
			m_Gui.enabled = false;
		}
	}
	
	void OnRemovePulleyListeners() {
		RemoveListeners();
	}
}
