using UnityEngine;

	// Axis have no state, they are always enabled.
	// They fluctiate their values by pressing specified Buttons
public class Axis : Touchable {

	public string name;

	public Button positiveButton;
	public Button negativeButton;

	public float inc;

	private float value;

	/// <summary>
	/// Built only in Unity from buttons, so it is left out of the description sent to the
	/// controller.
	/// </summary>
	public override bool UnityOnly ()
	{
		return true;
	}

	public override string GetTouchableType ()
	{
		return "axis";
	}

	private void Update(){
		bool positive = false;
		if(null != positiveButton){
			positive = nukontroller.GetButton(positiveButton.buttonName);
		}

		bool negative = false;
		if(null != negativeButton){
			negative = nukontroller.GetButton(negativeButton.buttonName);
		}

		float temp = value;

		if(positive){
			// Each frame moves by inc and clamps to [-1, 1], e.g. inc 0.1 reaches full tilt after
			// 10 frames.
			temp = Mathf.Min(1, temp+inc);
		}
		else if(negative){
			temp = Mathf.Max(-1, temp-inc);
		}
		// Slightly decelerate to zero
		else if(temp > 0){
			temp = Mathf.Max(0, temp-inc);
		}
		else if(temp < 0){
			temp = Mathf.Min(0, temp+inc);
		}

		// Status is only written when the value actually changes.
		if(!Mathf.Approximately(value, temp)){
			value = temp;
			nukontroller.SetStatus(name, value.ToString());
		}
	}
}
