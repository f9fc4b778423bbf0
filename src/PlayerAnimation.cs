using UnityEngine;

/// <summary>
/// Marks the player's animation holder; JetpackMoveUp only looks it up.
/// </summary>
public class PlayerAnimation : MonoBehaviour {
}
