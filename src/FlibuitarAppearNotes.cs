using UnityEngine;
using System.Collections;

// ATTACH THIS TO THE PREFAB FOR THE FLIBUITAR IN CYRON

public class FlibuitarAppearNotes : MonoBehaviour
{
	GameObject mFlibuitar;
	GameObject mFlibFX;
	
	void Awake()
	{
		mFlibuitar = gameObject;
		
		StartCoroutine(PlayMusic());

	}
	
	IEnumerator PlayMusic()
	{
		
		// play the flibuitar notes until the audio finishes
		yield return new WaitForSeconds(9);
		
		// Spawns the note effect at the instrument's pose after the fixed nine second wait.
		mFlibFX = Instantiate(Resources.Load("Cyron/FlibFX"), mFlibuitar.transform.position, mFlibuitar.transform.rotation) as GameObject;
		
		mFlibFX.name = "FlibFX";	// remove "clone" from name
		
		
		
		// Removes this whole object, instrument included, once the effect stands in for it.
		Destroy(this.gameObject);
		
	}

}
