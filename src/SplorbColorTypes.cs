/// <summary>
/// Five colours plus NONE. NONE is last, so the default is YELLOW.
/// </summary>
public enum SplorbColorTypes
{
	YELLOW,
	GREEN,
	ORANGE, 
	BLUE,
	PURPLE,
	NONE
}
