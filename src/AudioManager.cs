/*
 * Mutes or restores all game audio in response to main GUI button messages, subscribing while
 * enabled and unsubscribing when disabled: the Osit button sets the global listener volume to
 * zero, Look or Walk set it to one.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private const float MUFFLED_AUDIO = 0.0f;
    private const float FULL_AUDIO = 1.0f;
	
	void OnEnable ()
	{
		AddListeners();
	}
	
	void OnDisable()
	{
		RemoveListeners();
	}
	
	private void AddListeners()
	{
        Messenger.AddListener( "MainGuiOsitClicked", new Callback(OnMuffleAudio) );
        
		Messenger.AddListener( "MainGuiLookClicked", new Callback(OnFullAudio) );
		Messenger.AddListener( "MainGuiWalkClicked", new Callback(OnFullAudio) );
	}

	private void RemoveListeners()
	{
        Messenger.RemoveListener( "MainGuiOsitClicked", new Callback(OnMuffleAudio) );
		
		
		Messenger.RemoveListener( "MainGuiLookClicked", new Callback(OnFullAudio) );
		Messenger.RemoveListener( "MainGuiWalkClicked", new Callback(OnFullAudio) );
	}

    /// <summary>
    /// AudioListener.volume is global, so this silences every audio source in the scene.
    /// </summary>
    void OnMuffleAudio()
    {
        AudioListener.volume = MUFFLED_AUDIO;
    }

	void OnFullAudio()
    {
        AudioListener.volume = FULL_AUDIO;
    }
}
