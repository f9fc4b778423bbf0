/// <summary>
/// Two weight classes. The default value, zero, is Light.
/// </summary>
public enum WeightTypeEnum
{
	Light,
	Heavy
}
