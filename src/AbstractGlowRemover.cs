/*
 * Declares one protected abstract hook that each derived component must implement.
 */
using UnityEngine;

public abstract class AbstractGlowRemover : MonoBehaviour 
{
	#region Class Methods
	protected abstract void RemoveScannedObjectGlows();
	#endregion Class Methods
}
