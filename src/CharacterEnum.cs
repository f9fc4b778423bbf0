public enum CharacterEnum
{
	/// <summary>
	/// Synapse's quest is the RC car game, quest 3 ("planeRC" is its id 3).
	/// </summary>
	Synapse = 3
}
