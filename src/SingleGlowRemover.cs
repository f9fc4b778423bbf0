/*
 * Stops the particle emitter on this object when RemoveGlow is called; Awake caches that emitter,
 * so it must exist by then.
 */
using UnityEngine;

public class SingleGlowRemover : MonoBehaviour 
{
	#region Attributes
	private ParticleEmitter m_GlowEmitter;
	#endregion Attributes
	
	
	#region Unity Defaults
	void Awake()
	{
		m_GlowEmitter = GetComponent<ParticleEmitter>();
	}	
	#endregion Unity Defaults
	
	
	#region Class Methods
	public void RemoveGlow()
	{	
		m_GlowEmitter.emit = false;
	}
	#endregion Class Methods
}
