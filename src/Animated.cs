/*
 * Describes an animated touchable. It extends the base description with a "frames" list that holds
 * the name of each texture in texturesId, in array order.
 */
using UnityEngine;
using System.Collections;

public class Animated : Touchable {

	public Texture2D[] texturesId;
	public float delay = 0.1f;


	public override string GetTouchableType ()
	{
		return "animated";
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
