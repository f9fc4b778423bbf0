using UnityEngine;

/**
 * This script Adds the player's gender specific model
 * and sets their color selections to the model. This
 * script is attached to a prefab that is added at runtime.
 */
public class PlayerModelManager : MonoBehaviour
{
	void Awake()
	{
		// Make sure PlayerData has been initialized.
		PlayerData.Initialize();

		// Create and Assign the correct model of the player.
		CreateGenderModel();

		// Set the color of the player model.
		SetColorOnPlayerModel();

		// Remove this object, it's not needed anymore since the model exists.
		Destroy(gameObject);
	}

	/**
	 * This method creates an instance of the correct model
	 * based on players gender selection.
	 */
	private void CreateGenderModel()
	{
		GameObject player;

		// Gender of the player obtained here.
		if(!PlayerData.IsMale)
		{
			player = Instantiate(Resources.Load("PlayerModels/FemalePlayer"),
				transform.position, transform.rotation) as GameObject;
		}
		else
		{
			player = Instantiate(Resources.Load("PlayerModels/MalePlayer"),
				transform.position, transform.rotation) as GameObject;
		}

		// The clone is created with no parent, so this name makes it findable as "/Player" by the
		// monitors and SpawnLocation.
		player.name = "Player";
	}

	/**
	 * Placeholder for setting the player's hair, clothing or skin color.
	 */
	private void SetColorOnPlayerModel()
	{
	}
}
