using UnityEngine;

/// <summary>
/// Marks the color chooser on the tutorial object; CyronTutorial only looks it up.
/// </summary>
public class ColorChooser : MonoBehaviour {
}
