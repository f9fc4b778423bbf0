/*
 * A byte-backed enum that starts at 1, so the default value 0 matches neither member.
 */
using UnityEngine;

public enum Orientation : byte
{
	horiz = 1,
	vert = 2
}
