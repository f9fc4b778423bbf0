/*
 * Describes an image touchable by adding the name of its single texture under "textureId" to the
 * base description.
 */
using UnityEngine;
using System.Collections;

public class Image : Touchable {

	public Texture2D textureId;

	public override string GetTouchableType ()
	{
		return "image";
	}

	public override Hashtable GetDescription ()
	{
		Hashtable res = base.GetDescription();
		res.Add("textureId", textureId.name);
		return res;
	}
}
