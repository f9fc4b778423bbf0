/*
 * Groups direct child buttons as a radio set. Init indexes each direct child whose type is
 * "button" and flags it as radio, and GetDescription nests the buttons' descriptions under
 * "children". UpdateStatus routes each incoming child entry to the matching button by uid. Entries
 * that are not objects, lack a uid or name an unknown uid are skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RadioButtons : Touchable {

	private Dictionary<string, Touchable> touchables;

	public override string GetTouchableType ()
	{
		return "radio";
	}

	/// <summary>
	/// Inits the RadioButtons.
	/// Marks the direct child buttons as radio buttons.
	/// </summary>
	/// <param name="nukontroller">Nukontroller.</param>
	public override void Init(Nukontroller nukontroller){
		base.Init(nukontroller);
		touchables = new Dictionary<string, Touchable>();
		Touchable[] t = GetComponentsInChildren<Touchable>();
		foreach(Touchable touchable in t){
			// Children are selected by type string, so non-button children, including nested
			// containers, stay out of the set. This Panel-like object is also excluded, because
			// its parent is not itself.
			if(touchable.transform.parent == this.transform && touchable.GetTouchableType() == "button"){
				// Dictionary.Add throws if two buttons share a uid.
				touchables.Add(touchable.uid, touchable);
				(touchable as Button).radio = true;
			}
		}
	}
	
	public override Hashtable GetDescription ()
	{
		Hashtable res = base.GetDescription();
		
		// Touchables
		ArrayList touchablesDescription = new ArrayList();
		foreach(string touchableName in touchables.Keys){
			touchablesDescription.Add(touchables[touchableName].GetDescription());
		}
		res.Add("children", touchablesDescription);
		return res;
	}
	
	public override void UpdateStatus (Hashtable jsonObject)
	{
		ArrayList childrenStatus = jsonObject["children"] as ArrayList;
		if(null == childrenStatus){
			return;
		}
		foreach(object child in childrenStatus){
			Hashtable childHash = child as Hashtable;
			if(null == childHash){
				continue;
			}
			string childUid = childHash["uid"] as string;
			Touchable touchable;
			if(null != childUid && touchables.TryGetValue(childUid, out touchable)){
				touchable.UpdateStatus(childHash);
			}
		}
	}
}
