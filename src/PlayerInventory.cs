using UnityEngine;
using System.Collections.Specialized; // Included so we may use a string element to this class.

/**
 * This script will store the states of the inventory slots for each player, 
 * maintaining their states through out the game per session.
 */
public class PlayerInventory : MonoBehaviour
{
	/// <summary>
	/// Item types are kept once each, in the order first scanned, for the whole session.
	/// </summary>
	private StringCollection m_InventoryList;

	#region Unity Methods
	/**
	 * Initialize variables and add listeners.
	 */
	void Awake()
	{
		// Create our inventory Object.
		m_InventoryList = new StringCollection();

		// Adds the neccessary listeners.
		AddListeners();
	}
	#endregion

	#region Item Methods
	/**
	 * Add item pItemType in our list.
	 * @param pItemType - The item type to be added.
	 */
	public void AddItem(string pItemType)
	{
		// Matching is an exact string comparison, so a repeated scan of the same item type is
		// ignored.
		if(m_InventoryList.Contains(pItemType) == false)
		{
			m_InventoryList.Add(pItemType);
		}
	}

	/**
	 * Get our inventory list.
	 */
	public StringCollection getInventoryList()
	{
		// This returns the live collection, not a copy; callers that change it change the
		// inventory.
		return m_InventoryList;
	}
	#endregion

	#region Listeners
	/**
	 * This method adds all the needed listeners.
	 */
	private void AddListeners()
	{
		Messenger<string>.AddListener("SplorbItemScanned", AddItem);
		// On scene unload both listeners are dropped, so scans after that are not recorded here.
		Messenger.AddListener("P429SceneUnload", RemoveListeners);
	}

	/**
	 * This method removes all the needed listeners.
	 */
	private void RemoveListeners()
	{
		Messenger<string>.RemoveListener("SplorbItemScanned", AddItem);
		Messenger.RemoveListener("P429SceneUnload", RemoveListeners);
	}
	#endregion
}
