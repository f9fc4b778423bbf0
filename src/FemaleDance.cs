/*
 * Plays a female dance reward on keypad 8 while the Skin1 child is active. One coroutine hides
 * both player skins, disables the movement controller and spawns the FemaleDance prefab at the
 * player's pose. After 12.4 seconds it destroys the prefab and restores the skins and control.
 * AnimationPlaying stops a second press from starting an overlapping run.
 */
using System.Collections;

using UnityEngine;

/// <summary>
/// Dance script for female character.
/// Plays the female dancing. 
/// </summary>
public class FemaleDance : MonoBehaviour 
	{
		private GameObject m_Player;
		private GameObject m_Skin1;
		private GameObject m_Skin2;
		
		private ThirdPersonController m_Controller;
		
		private bool AnimationPlaying;
		
		private void Awake()
			{
				m_Player = GameObject.Find("/Player");
				m_Skin1 = GameObject.Find("/Player/Skin1");
				m_Skin2 = GameObject.Find("/Player/Skin2");
			}
		
		private void Start () 
			{
				m_Controller = m_Player.GetComponent<ThirdPersonController>();
				m_Controller.SetSpeed(0);
				AnimationPlaying = false;
			}
		
		private void Update () 
			{	
				// Requiring Skin1 to be active also rejects presses while another reward that
				// hides the skins is playing.
				if(Input.GetKeyDown(KeyCode.Keypad8) && !AnimationPlaying && m_Skin1.active)
					{
						StartCoroutine(DanceTime());
					}
			}
		
		private IEnumerator DanceTime()
			{
				AnimationPlaying = true;
				
				m_Skin1.SetActiveRecursively(false);
				m_Skin2.SetActiveRecursively(false);
				
				m_Controller.enabled = false;
				
				Debug.Log("Now it is time to dance!!");
				
				GameObject DanceAnimation = Instantiate(Resources.Load("Rewards/FemaleDance"), 
				                                     m_Player.transform.position, m_Player.transform.rotation) as GameObject;
				DanceAnimation.name = "FemaleDance";
				
				
				
				// The dance always runs for this fixed 12.4 seconds, because nothing here ends it
				// early.
				yield return new WaitForSeconds(12.4f);
				
				Debug.Log ("Dancing time is over!!");
				
				Destroy(DanceAnimation);
				
				m_Controller.enabled = true;
				
				m_Skin1.SetActiveRecursively(true);
				m_Skin2.SetActiveRecursively(true);
				
				AnimationPlaying = false;
	}
}
