/*
 * Records scanned splorb items in SplorbData and keeps a progress caption for each of four machine
 * kinds: pulley, incline, screw and wheel & axle. Each recognised item name maps to a list name
 * and a slot from 0 to 3. The handler marks that slot, rebuilds the caption as a count out of 4,
 * then has SplorbData broadcast all counts. Listeners are added in Awake and removed on the
 * scene-unload message, and the cheat message hands off to SetPositionsAndText.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Zone2SplorbProgress : MonoBehaviour
{
	// LISTS
	private List<string> m_PulleySplorbList;
	private Vector2 m_PulleyTextPos;
	/// <summary>
	/// Caption such as "Pulley Splorb: 2 of 4", rebuilt only when an item of that kind is scanned.
	/// </summary>
	private string m_PulleyText;
	
	private List<string> m_InclineSplorbList;
	private Vector2 m_InclineTextPos;
	private string m_InclineText;
	
	private List<string> m_ScrewSplorbList;
	private Vector2 m_ScrewTextPos;
	private string m_ScrewText;
	
	private List<string> m_WheelAxleSplorbList;
	private Vector2 m_WheelAxleTextPos;
	private string m_WheelAxleText;
	
	
	/** LISTENERS ***/
	
	private void Awake(){
		AddListeners();
	}
	
	private void AddListeners(){
		Messenger<string>.AddListener("SplorbItemScanned", OnItemScanned);
		Messenger.AddListener("SplorbAllItemsCheat", OnCheatEnabled);
		// RemoveListeners unsubscribes itself as well, so one unload message detaches all three
		// handlers.
		Messenger.AddListener("P429SceneUnload", RemoveListeners);
	}
	
	private void RemoveListeners(){
		Messenger<string>.RemoveListener("SplorbItemScanned", OnItemScanned);
		Messenger.RemoveListener("SplorbAllItemsCheat", OnCheatEnabled);
		Messenger.RemoveListener("P429SceneUnload", RemoveListeners);
	}
	
	private void OnCheatEnabled(){
		SetPositionsAndText();
	}

	private void OnItemScanned(string pItem){
		// Item names not listed match no case, so they change no data and send no counts.
		switch(pItem){
		// PULLEY
		case "pulleyBigTop":
			// The number is the item's fixed slot in its list (0 to 3), not a running count.
			SplorbData.SetItemOnList("PulleySplorbList", 0);
			// The count is read after SetItemOnList, so the caption already reflects this item.
			m_PulleyText = "Pulley Splorb: "+ SplorbData.GetSplorbCount("PulleySplorbList") +" of 4";
			// Dispatch comes last, so listeners such as the splorb GUI receive counts that include
			// the new item.
			SplorbData.DispatchSplorbCounts();
			break;
		case "pulleyFlag":
			SplorbData.SetItemOnList("PulleySplorbList", 1);
			m_PulleyText = "Pulley Splorb: "+ SplorbData.GetSplorbCount("PulleySplorbList") +" of 4";
			SplorbData.DispatchSplorbCounts();
			break;
		case "pulleyRepair":
			SplorbData.SetItemOnList("PulleySplorbList", 2);
			m_PulleyText = "Pulley Splorb: "+ SplorbData.GetSplorbCount("PulleySplorbList") +" of 4";
			SplorbData.DispatchSplorbCounts();
			break;
		case "pulleyTent":
			SplorbData.SetItemOnList("PulleySplorbList", 3);
			m_PulleyText = "Pulley Splorb: "+ SplorbData.GetSplorbCount("PulleySplorbList") +" of 4";
			SplorbData.DispatchSplorbCounts();
			break;

		// INCLINE
		case "planeSlide":
			// Same three steps as the pulley cases, applied to InclineSplorbList, with slots 0 to
			// 3 for slide, funhouse, ramp and RC.
			SplorbData.SetItemOnList("InclineSplorbList", 0);
			m_InclineText = "Incline Splorb: "+ SplorbData.GetSplorbCount("InclineSplorbList") +" of 4";
			SplorbData.DispatchSplorbCounts();
			break;
		case "planeFunhouse":
			SplorbData.SetItemOnList("InclineSplorbList", 1);
			m_InclineText = "Incline Splorb: "+ SplorbData.GetSplorbCount("InclineSplorbList") +" of 4";
			SplorbData.DispatchSplorbCounts();
			break;
		case "planeRamp":
			SplorbData.SetItemOnList("InclineSplorbList", 2);
			m_InclineText = "Incline Splorb: "+ SplorbData.GetSplorbCount("InclineSplorbList") +" of 4";
			SplorbData.DispatchSplorbCounts();
			break;
		case "planeRC":
			SplorbData.SetItemOnList("InclineSplorbList", 3);
			m_InclineText = "Incline Splorb: "+ SplorbData.GetSplorbCount("InclineSplorbList") +" of 4";
			SplorbData.DispatchSplorbCounts();
			break;

		// SCREW
		case "screwClamp":
			// Screw items use ScrewSplorbList, with slots 0 to 3 for clamp, gun, jack and valve.
			SplorbData.SetItemOnList("ScrewSplorbList", 0);
			m_ScrewText = "Screw Splorb: "+ SplorbData.GetSplorbCount("ScrewSplorbList") +" of 4";
			SplorbData.DispatchSplorbCounts();
			break;
		case "screwGun":
			SplorbData.SetItemOnList("ScrewSplorbList", 1);
			m_ScrewText = "Screw Splorb: "+ SplorbData.GetSplorbCount("ScrewSplorbList") +" of 4";
			SplorbData.DispatchSplorbCounts();
			break;
		case "screwJack":
			SplorbData.SetItemOnList("ScrewSplorbList", 2);
			m_ScrewText = "Screw Splorb: "+ SplorbData.GetSplorbCount("ScrewSplorbList") +" of 4";
			SplorbData.DispatchSplorbCounts();
			break;
		case "screwValve":
			SplorbData.SetItemOnList("ScrewSplorbList", 3);
			m_ScrewText = "Screw Splorb: "+ SplorbData.GetSplorbCount("ScrewSplorbList") +" of 4";
			SplorbData.DispatchSplorbCounts();
			break;

		// WHEEL & AXLE
		case "wheelCarts":
			// Wheel & axle items use WheelAxleSplorbList, with slots 0 to 3 for carts, fireworks,
			// ferris and carousel.
			SplorbData.SetItemOnList("WheelAxleSplorbList", 0);
			m_WheelAxleText = "Wheel & Axle Splorb: "+ SplorbData.GetSplorbCount("WheelAxleSplorbList") +" of 4";
			SplorbData.DispatchSplorbCounts();
			break;
		case "wheelFireworks":
			SplorbData.SetItemOnList("WheelAxleSplorbList", 1);
			m_WheelAxleText = "Wheel & Axle Splorb: "+ SplorbData.GetSplorbCount("WheelAxleSplorbList") +" of 4";
			SplorbData.DispatchSplorbCounts();
			break;
		case "wheelFerris":
			SplorbData.SetItemOnList("WheelAxleSplorbList", 2);
			m_WheelAxleText = "Wheel & Axle Splorb: "+ SplorbData.GetSplorbCount("WheelAxleSplorbList") +" of 4";
			SplorbData.DispatchSplorbCounts();
			break;
		case "wheelCarousel":
			SplorbData.SetItemOnList("WheelAxleSplorbList", 3);
			m_WheelAxleText = "Wheel & Axle Splorb: "+ SplorbData.GetSplorbCount("WheelAxleSplorbList") +" of 4";
			SplorbData.DispatchSplorbCounts();
			break;
		}
		
	}
}
