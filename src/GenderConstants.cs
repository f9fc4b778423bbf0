/*
 * A string key, plus two integer codes, 0 and 1.
 */
using UnityEngine;

public static class GenderConstants
{
	public const string GENDER = "GenderType";
	public const int MALE = 0;
	public const int FEMALE = 1;
}
