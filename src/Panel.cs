/*
 * Groups child touchables into one described unit. Init indexes the direct children that are not
 * UnityOnly, and GetDescription nests their descriptions under "children". UpdateStatus forwards
 * each entry of an incoming "children" array to the matching child by uid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Panel : Touchable {

	private Dictionary<string, Touchable> touchables;

	public override string GetTouchableType ()
	{
		return "panel";
	}

	public override void Init(Nukontroller nukontroller){
		base.Init(nukontroller);
		touchables = new Dictionary<string, Touchable>();
		Touchable[] t = GetComponentsInChildren<Touchable>();
		foreach(Touchable touchable in t){
			// Only direct children are indexed, so grandchildren stay with their own container.
			// GetComponentsInChildren also returns this Panel itself, which is excluded because
			// its parent differs.
			if(touchable.transform.parent == this.transform && !touchable.UnityOnly()){
				touchables.Add(touchable.uid, touchable);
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
			// Entries that lack a uid, or that name a child not indexed here, are skipped.
			if(null != childUid && touchables.TryGetValue(childUid, out touchable)){
				touchable.UpdateStatus(childHash);
			}
		}
	}
}
