/*
 * Looks up two particle objects by scene path in Start. The coroutines switch their emission in a
 * staggered order: the spray starts 0.7 s before the splash and stops 0.8 s before it.
 */
using UnityEngine;
using System.Collections;

public class ValveWater : MonoBehaviour {
	
	private GameObject m_EndSplash; 
	private GameObject m_MainSpray;
	
	// Use this for initialization
	void Start () {
		m_MainSpray = GameObject.Find("/Screw_Objects/screwValve/Water Valve Water Jet/Main Spray");
		m_EndSplash = GameObject.Find("/Screw_Objects/screwValve/Water Valve Water Jet/End Splash");		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// This runs as a coroutine and depends on Start having found both objects.
	/// </summary>
	IEnumerator WaterOn()
	{
		m_MainSpray.particleEmitter.emit = true;
		
		yield return new WaitForSeconds(0.7f);
		
		m_EndSplash.particleEmitter.emit = true;
	}	
	
		
	IEnumerator WaterOff()
	{
		m_MainSpray.particleEmitter.emit = false;
		
		yield return new WaitForSeconds(0.8f);
		
		m_EndSplash.particleEmitter.emit = false;		
	}		
}
