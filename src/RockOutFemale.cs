/*
 * Toggles effects on the female performer. Start looks up six music-note emitters, three lights
 * and two flashpots by absolute scene path, and each other method switches the renderers or
 * particle emission of these objects. Nothing in this class calls the toggle methods, so they are
 * reached by name through Unity messaging such as animation events, and renaming one breaks those
 * bindings.
 */
using UnityEngine;
using System.Collections;

public class RockOutFemale : MonoBehaviour 
{
	#region Animation Event Callbacks
	
	private GameObject m_MusicNote1;
	private GameObject m_MusicNote2;
	private GameObject m_MusicNote3;
	private GameObject m_MusicNote4;
	private GameObject m_MusicNote5;
	private GameObject m_MusicNote6;
	
	private GameObject m_RockOutLightL;
	private GameObject m_RockOutLightC;
	private GameObject m_RockOutLightR;
	
	private GameObject m_Flashpot1;
	private GameObject m_Flashpot2;

	/// <summary>
	/// Find returns null for any path that is not in the scene. The logs report only whether the
	/// six note lookups failed, and a null reference here shows up later as an exception in the
	/// callback that uses it.
	/// </summary>
	void Start()
	{		
		// Notes 1–3 sit under MusicNotes1 and notes 4–6 under MusicNotes2, both under the left
		// wrist bone, so they follow the hand's animation.
		m_MusicNote1 = GameObject.Find( "/FemaleFlibutar/Root/Spine1/Spine2/Spine3/Spine4/Spine5/Spine6/LCollar/LShoulder/LArm1/LArm2/LArm3Elbow/LArm4/LArm5/LWrist/MusicParent/MusicNotes1/MusicNote1" );
		m_MusicNote2 = GameObject.Find( "/FemaleFlibutar/Root/Spine1/Spine2/Spine3/Spine4/Spine5/Spine6/LCollar/LShoulder/LArm1/LArm2/LArm3Elbow/LArm4/LArm5/LWrist/MusicParent/MusicNotes1/MusicNote2" );
		m_MusicNote3 = GameObject.Find( "/FemaleFlibutar/Root/Spine1/Spine2/Spine3/Spine4/Spine5/Spine6/LCollar/LShoulder/LArm1/LArm2/LArm3Elbow/LArm4/LArm5/LWrist/MusicParent/MusicNotes1/MusicNote3" );
		
		m_MusicNote4 = GameObject.Find( "/FemaleFlibutar/Root/Spine1/Spine2/Spine3/Spine4/Spine5/Spine6/LCollar/LShoulder/LArm1/LArm2/LArm3Elbow/LArm4/LArm5/LWrist/MusicParent/MusicNotes2/MusicNote1" );
		m_MusicNote5 = GameObject.Find( "/FemaleFlibutar/Root/Spine1/Spine2/Spine3/Spine4/Spine5/Spine6/LCollar/LShoulder/LArm1/LArm2/LArm3Elbow/LArm4/LArm5/LWrist/MusicParent/MusicNotes2/MusicNote2" );
		m_MusicNote6 = GameObject.Find( "/FemaleFlibutar/Root/Spine1/Spine2/Spine3/Spine4/Spine5/Spine6/LCollar/LShoulder/LArm1/LArm2/LArm3Elbow/LArm4/LArm5/LWrist/MusicParent/MusicNotes2/MusicNote3" );
		
		// The lights and flashpots are direct children of the performer root rather than of the
		// skeleton, so they do not follow the bone animation.
		m_RockOutLightL = GameObject.Find( "/FemaleFlibutar/RockOutLights/RockOutLightL" );
		m_RockOutLightC = GameObject.Find( "/FemaleFlibutar/RockOutLights/RockOutLightC" );
		m_RockOutLightR = GameObject.Find( "/FemaleFlibutar/RockOutLights/RockOutLightR" );
		
		m_Flashpot1 = GameObject.Find( "/FemaleFlibutar/Flashpot1" );
		m_Flashpot2 = GameObject.Find( "/FemaleFlibutar/Flashpot2" );

		Debug.Log( "null? " + (m_MusicNote1 == null ) );
		Debug.Log( "null? " + (m_MusicNote2 == null ) );
		Debug.Log( "null? " + (m_MusicNote3 == null ) );
		Debug.Log( "null? " + (m_MusicNote4 == null ) );
		Debug.Log( "null? " + (m_MusicNote5 == null ) );
		Debug.Log( "null? " + (m_MusicNote6 == null ) );
	}
	
	/// <summary>
	/// The light methods switch only the renderer, so each light object stays active while hidden.
	/// </summary>
	void LightOnLeft()
	{
		m_RockOutLightL.renderer.enabled = true;
	}
	
	void LightOffLeft()
	{
		m_RockOutLightL.renderer.enabled = false;
	}
	
	void LightOnCenter()
	{
		m_RockOutLightC.renderer.enabled = true;
	}
	
	void LightOffCenter()
	{
		m_RockOutLightC.renderer.enabled = false;
	}
	
	void LightOnRight()
	{
		m_RockOutLightR.renderer.enabled = true;
	}
	
	void LightOffRight()
	{
		m_RockOutLightR.renderer.enabled = false;
	}
	
	/// <summary>
	/// The six emitters start and stop together. After emission stops, particles already emitted
	/// live out their lifetime.
	/// </summary>
	void NotesBegin()
	{
		m_MusicNote1.particleEmitter.emit = true;
		m_MusicNote2.particleEmitter.emit = true;
		m_MusicNote3.particleEmitter.emit = true;
		
		m_MusicNote4.particleEmitter.emit = true;
		m_MusicNote5.particleEmitter.emit = true;
		m_MusicNote6.particleEmitter.emit = true;
	}
	
	void NotesEnd()
	{
		m_MusicNote1.particleEmitter.emit = false;
		m_MusicNote2.particleEmitter.emit = false;
		m_MusicNote3.particleEmitter.emit = false;
		
		m_MusicNote4.particleEmitter.emit = false;
		m_MusicNote5.particleEmitter.emit = false;
		m_MusicNote6.particleEmitter.emit = false;
	}
	
	/// <summary>
	/// Each call makes both flashpots burst for one second and then stop. It is an iterator, so it
	/// must run as a coroutine; a plain call only builds the iterator and changes nothing.
	/// </summary>
	IEnumerator Flashpot()
    {
		m_Flashpot1.particleEmitter.emit = true;
		m_Flashpot2.particleEmitter.emit = true;
        // Example: emission starts in the calling frame and stops on the first frame after one
        // second of scaled time has passed.
        yield return new WaitForSeconds( 1 );
		
		m_Flashpot1.particleEmitter.emit = false;
		m_Flashpot2.particleEmitter.emit = false;
    }
	#endregion
}
