using UnityEngine;
using System.Collections.Specialized;

/// <summary>
/// Needs a GUIText component on the same object; without one it disables itself.
/// </summary>
public class WheelCollectionInventory : MonoBehaviour {

	PlayerInventory inventory;
	
	
	void Awake() {
		//Find the displayable inventory of the player
		//NOTE: Casting this to (PlayerInventory) may not be the best way
		inventory = GameObject.FindObjectOfType (typeof(PlayerInventory)) as PlayerInventory;
		
		//No inventory? Log it and stop.
		if( !inventory ) {
			Debug.Log("No link to player's inventory.");
			this.enabled = false;
			return;
		}
		
		if( !guiText ) {
			Debug.Log ("DisplayInventory needs a GUIText component!");
			this.enabled = false;
			return;
		}
	}
	
	void OnGUI() {
		//Get the inventory list
		StringCollection list=inventory.getInventoryList();
	}
	
	void Update () {
	}
}
