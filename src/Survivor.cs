/*
 * Keeps this component's game object alive across scene loads.
 */
using UnityEngine;

public class Survivor : MonoBehaviour 
{
	void Awake()
	{
	    DontDestroyOnLoad(this);
	}
}
