/*
 * Holds string constants: five character names spelled as display text, plus one help key.
 */
using UnityEngine;

public static class CharacterCardEventTypes
{
	public const string GYLNERT = "Gylnert";
	public const string ZORNAT = "Zornat";
	public const string XEMPRA = "Xempra";
	public const string LYRIA = "Lyria";
	/// <summary>
	/// Unlike the other names, this value contains a space.
	/// </summary>
	public const string SIR_RACU = "Sir Racu";
	public const string CHARACTER_HELP = "CHARACTER_HELP";
}
