/*
 * Plays the female music reward on keypad 7 in the same way as the dance. It hides both skins,
 * turns off the movement controller and spawns the FemaleFlibutar prefab at the player's position
 * and rotation. After 9.75 seconds it destroys the prefab and brings back the skins and control.
 */
using System.Collections;

using UnityEngine;

/// <summary>
/// Music script for female character.
/// Plays the female music animation. 
/// </summary>
public class FemaleFlibutar : MonoBehaviour 
	{
		private GameObject m_Player;
		private GameObject m_Skin1;
		private GameObject m_Skin2;
		
		private ThirdPersonController m_Controller;
		
		/// <summary>
		/// This stays set for the whole coroutine, so repeated key presses cannot start overlapping
		/// animations or spawn extra prefabs.
		/// </summary>
		private bool AnimationPlaying;
		
		private void Awake()
			{
				m_Player = GameObject.Find ("/Player");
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
				if(Input.GetKeyDown(KeyCode.Keypad7) && !AnimationPlaying && m_Skin1.active)
					{
						StartCoroutine(MusicTime());
					}
			}
		
		private IEnumerator MusicTime()
			{
				AnimationPlaying = true;
				
				m_Skin1.SetActiveRecursively(false);
				m_Skin2.SetActiveRecursively(false);
				
				// With the controller off, the player cannot move away from the spawned animation
				// during playback.
				m_Controller.enabled = false;
				
				Debug.Log("Play that funky music white girl!!");
				
				GameObject MusicAnimation = Instantiate(Resources.Load("Rewards/FemaleFlibutar"), 
				                                        m_Player.transform.position, m_Player.transform.rotation) as GameObject;
				MusicAnimation.name = "FemaleFlibutar";
				
				yield return new WaitForSeconds(9.75f);
				
				Debug.Log ("Who killed the funk??");
				
				Destroy(MusicAnimation);
				
				m_Controller.enabled = true;
				
				m_Skin1.SetActiveRecursively(true);
				m_Skin2.SetActiveRecursively(true);
				
				AnimationPlaying = false;
	}
}
