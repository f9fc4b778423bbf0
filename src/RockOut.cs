/*
 * Drives the show effects on a spawned MaleFlibutar model. Start looks up six music-note particle
 * emitters, three light renderers and two flashpot emitters by their full scene paths. The other
 * methods switch those renderers and emitters on or off, and none of them calls another. Start
 * must therefore have filled the fields before any toggle runs, or the toggle hits a null field.
 */
using UnityEngine;
using System.Collections;

public class RockOut : MonoBehaviour
{
	GameObject m_MusicNote1;
	GameObject m_MusicNote2;
	GameObject m_MusicNote3;
	GameObject m_MusicNote4;
	GameObject m_MusicNote5;
	GameObject m_MusicNote6;

	GameObject m_RockOutLightL;
	GameObject m_RockOutLightC;
	GameObject m_RockOutLightR;
	
	GameObject m_Flashpot1;
	GameObject m_Flashpot2;
	
	void Start()
	{
		// The first three notes sit under MusicNotes1 and the last three under MusicNotes2, all
		// below the left wrist bone.
		m_MusicNote1 = GameObject.Find("/MaleFlibutar/Root/Spine1/Spine2/Spine3/Spine4/Spine5/Spine6/LCollar/LShoulder/LArm1/LArm2/LArm3Elbow/LArm4/LArm5/Lwrist/MusicParent/MusicNotes1/MusicNote1");
		m_MusicNote2 = GameObject.Find("/MaleFlibutar/Root/Spine1/Spine2/Spine3/Spine4/Spine5/Spine6/LCollar/LShoulder/LArm1/LArm2/LArm3Elbow/LArm4/LArm5/Lwrist/MusicParent/MusicNotes1/MusicNote2");
		m_MusicNote3 = GameObject.Find("/MaleFlibutar/Root/Spine1/Spine2/Spine3/Spine4/Spine5/Spine6/LCollar/LShoulder/LArm1/LArm2/LArm3Elbow/LArm4/LArm5/Lwrist/MusicParent/MusicNotes1/MusicNote3");
		m_MusicNote4 = GameObject.Find("/MaleFlibutar/Root/Spine1/Spine2/Spine3/Spine4/Spine5/Spine6/LCollar/LShoulder/LArm1/LArm2/LArm3Elbow/LArm4/LArm5/Lwrist/MusicParent/MusicNotes2/MusicNote1");
		m_MusicNote5 = GameObject.Find("/MaleFlibutar/Root/Spine1/Spine2/Spine3/Spine4/Spine5/Spine6/LCollar/LShoulder/LArm1/LArm2/LArm3Elbow/LArm4/LArm5/Lwrist/MusicParent/MusicNotes2/MusicNote2");
		m_MusicNote6 = GameObject.Find("/MaleFlibutar/Root/Spine1/Spine2/Spine3/Spine4/Spine5/Spine6/LCollar/LShoulder/LArm1/LArm2/LArm3Elbow/LArm4/LArm5/Lwrist/MusicParent/MusicNotes2/MusicNote3");
	
		m_RockOutLightL = GameObject.Find("/MaleFlibutar/RockOutLights/RockOutLightL");
		m_RockOutLightC = GameObject.Find("/MaleFlibutar/RockOutLights/RockOutLightC");
		m_RockOutLightR = GameObject.Find("/MaleFlibutar/RockOutLights/RockOutLightR");
		
		m_Flashpot1 = GameObject.Find("/MaleFlibutar/Flashpot1");
		m_Flashpot2 = GameObject.Find("/MaleFlibutar/Flashpot2");
		
		// Logs True for each note path that Find could not resolve. The lights and flashpots are
		// not checked.
		Debug.Log ("null? " + (m_MusicNote1 == null));
		Debug.Log ("null? " + (m_MusicNote2 == null));
		Debug.Log ("null? " + (m_MusicNote3 == null));
		Debug.Log ("null? " + (m_MusicNote4 == null));
		Debug.Log ("null? " + (m_MusicNote5 == null));
		Debug.Log ("null? " + (m_MusicNote6 == null));
		
	}

	void LightOnLeft()
	{
		// The lights are switched by their renderer only, so the objects and any other components
		// stay active.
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
	
	void NotesBegin()
	{
		// Starts emission on all six note emitters together. NotesEnd below stops the same six.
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
	/// Must be started as a coroutine. It fires both flashpots for 2 seconds and then stops their
	/// emission.
	/// </summary>
	IEnumerator Flashpot () {
		
		m_Flashpot1.particleEmitter.emit = true;
		m_Flashpot2.particleEmitter.emit = true;
		
		yield return new WaitForSeconds (2.0f);
		
		m_Flashpot1.particleEmitter.emit = false;
		m_Flashpot2.particleEmitter.emit = false;
	}
}
