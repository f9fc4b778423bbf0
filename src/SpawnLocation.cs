using UnityEngine;

/**
The purpose of this script is to take the location we're going to spawn at, and to check
that it's actually a Transform on something named with the proper position object (which is not the player of course) and then to spawn them at the base of that location.

Data is filtered to PlayerData from the calling object with a string.
*/
public class SpawnLocation : MonoBehaviour 
{
	/// <summary>
	/// Start runs after every Awake in the loaded scene, so the player built in
	/// PlayerModelManager.Awake already exists.
	/// </summary>
	void Start() 
	{
		Transform tmpTransPos; // stores a temporary transform to spawn the player at.
		GameObject tmpObj; // stores a temporary game object to obtain the transform and spawn the player.
		GameObject tmpPlayer; // stores a temporary game object which is supposedly our player.
		
		// We shouldn't run into the null exception because I construct this serverside.
		string tmpStr = PlayerData.SpawnLocation;

		// With no saved spawn point, the player stays where the model prefab placed it.
		if(!string.IsNullOrEmpty(tmpStr))
		{
			// A temporary string was found...
			Debug.Log ("A previous spawn point was set!!!");
			// The saved string is used as a Find path, so it must name an active object, with a
			// leading slash for a root object.
			tmpObj = GameObject.Find(tmpStr); // Checks that an object at said location exists.

			if(tmpObj != null)
			{
				Debug.Log("Spawn Point: " + tmpStr + " was located.");
				tmpTransPos = tmpObj.transform; // Save an instance of this transformation.
				tmpPlayer = GameObject.Find("/Player"); // Because he's (she's) such a special person. 
				
				// Move the player onto the spawn point.
				tmpPlayer.transform.position = tmpTransPos.position;
				tmpPlayer.transform.rotation = tmpTransPos.rotation;

				// This forces a reporting of a failure later on when we test for names, but
				// because there is no connectivity anyways, we'd like to not display that 
				// as a result in the Editor since we'll have other warnings to that effect.
				PlayerData.SpawnLocation = null;
			}
			else
			{
                Debug.LogWarning("Spawn Point: " + tmpStr + " was not found =/ ");
			}
		}
	}
}
