/*
 * Describes a multi-frame touchable by adding a "frames" list to the base description, with the
 * name of each texture from texturesId in array order.
 */
using UnityEngine;
using System.Collections;

public class MultiFrame : Touchable {

	public Texture2D[] texturesId;

	public override string GetTouchableType ()
	{
		return "multiframe";
	}

	public override Hashtable GetDescription ()
	{
		Hashtable res = base.GetDescription();
		ArrayList texturesIdList = new ArrayList();
		foreach(Texture2D texturId in texturesId){
			texturesIdList.Add(texturId.name);
		}
		res.Add("frames", texturesIdList);
		return res;
	}
}
