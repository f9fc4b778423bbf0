/*
 * Turns raw joystick coordinates from the remote device into two named axis values stored on the
 * controller. UpdateStatus shapes each coordinate by its ratio and exponent, zeroes very small
 * results and writes both axes. Reset sets both axes to "0". GetDescription sends the device the
 * axis names, the knob size and the texture name.
 */
using UnityEngine;
using System;
using System.Collections;

public class Joystick : Touchable {

	public string horizontalAxisName;
	public string verticalAxisName;
	public Vector2 knobSize;
	public Texture2D textureId;

	public float ratioHorizontal = 1;
	public float ratioVertical = 1;
	public float exponentVertical = 1;
	public float exponentHorizontal = 1;
	
	public float accelerationHorizontal = 1;
	public float accelerationVertical = 1;


	// Private
	private float MIN_VALUE = 0.01f;

	private float speedHorizontal;
	private float speedVertical;

	public override string GetTouchableType ()
	{
		return "joystick";
	}

	public override Hashtable GetDescription ()
	{
		Hashtable res = base.GetDescription();
		res.Add("horizontalAxisName", horizontalAxisName);
		res.Add("verticalAxisName", verticalAxisName);
		res.Add("knobW", knobSize.x);
		res.Add("knobH", knobSize.y);
		res.Add("textureId", textureId.name);
		return res;
	}

	public override void UpdateStatus (Hashtable jsonObject)
	{
		// Extract potentialy raw axis values
		string strX = (jsonObject["x"] as string);
		string strY = (jsonObject["y"] as string);
		// Convert.ToSingle parses the strings with the current culture, and a missing entry yields
		// 0.
		float x = Convert.ToSingle(strX);
		float y = Convert.ToSingle(strY);

		// Apply signs to extracted values
		float signX = Mathf.Sign(x);
		float signY = Mathf.Sign(y);

		// Apply ratio and exponents to extracted values
		float newX = signX * ratioHorizontal * Mathf.Pow(Mathf.Abs(x), exponentHorizontal);
		// Shaping keeps the sign and curves the magnitude. For example, x = -0.5 with exponent 2
		// and ratio 1 gives -1 * 1 * 0.25 = -0.25.
		float newY = signY * ratioVertical * Mathf.Pow(Mathf.Abs(y), exponentVertical);

		// Dead-zone
		if(newX < MIN_VALUE && newX > -MIN_VALUE){
			// Values strictly between -0.01 and 0.01 snap to 0, so 0.005 is reported as 0 while
			// 0.01 passes through.
			newX = 0;
		}
		if(newY < MIN_VALUE && newY > -MIN_VALUE){
			newY = 0;
		}
		nukontroller.SetStatus(horizontalAxisName, newX.ToString());
		nukontroller.SetStatus(verticalAxisName, newY.ToString());
	}

	public override void Reset ()
	{
		nukontroller.SetStatus(horizontalAxisName, "0");
		nukontroller.SetStatus(verticalAxisName, "0");
	}
}
