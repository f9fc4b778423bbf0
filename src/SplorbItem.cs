/*
 * Carries an item type and colour, set per object in the Inspector.
 */
using UnityEngine;

public class SplorbItem : MonoBehaviour 
{
	#region Exposed Attributes
	public ItemTypeEnum m_Type;
	public SplorbColorTypes m_Color;
	#endregion Exposed Attributes
}
