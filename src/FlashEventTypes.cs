/*
 * String constants: a Flash element identifier and two button-click event names.
 */
using UnityEngine;

public static class FlashEventTypes
{
	public const string FLASH_ID = "flash_content";
	public const string LOOK_BUTTON_CLICK = "FlashLookBtnClick";	
	public const string WALK_BUTTON_CLICK = "FlashWalkBtnClick";	
}
