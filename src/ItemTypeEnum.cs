/// <summary>
/// Three item kinds. The default value, zero, is Splorb, the first member.
/// </summary>
public enum ItemTypeEnum
{
	Splorb,
	OSIT,
	Tutorial
}
