using UnityEngine;
using System.Collections;

/// <summary>
/// Base of every control shown on the tablet controller. Nukontroller keeps them by uid, sends
/// their descriptions and hands each one the status the controller reports for its uid.
/// </summary>
public class Touchable : MonoBehaviour {

	public string uid;

	protected Nukontroller nukontroller;

	public virtual void Init(Nukontroller nukontroller){
		this.nukontroller = nukontroller;
	}

	/// <summary>
	/// True for touchables that live only in Unity; they are left out of the description.
	/// </summary>
	public virtual bool UnityOnly(){
		return false;
	}

	public virtual string GetTouchableType(){
		return "touchable";
	}

	/// <summary>
	/// The fields every touchable sends: its uid, which status messages carry back, and its type.
	/// Subclasses add their own fields to this table.
	/// </summary>
	public virtual Hashtable GetDescription(){
		Hashtable res = new Hashtable();
		res.Add("uid", uid);
		res.Add("type", GetTouchableType());
		return res;
	}

	// Touchables without state ignore status updates.
	public virtual void UpdateStatus(Hashtable jsonObject){
	}

	public virtual void Reset(){
	}
}
