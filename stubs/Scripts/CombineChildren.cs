// Plain replacement of the third-party CombineChildren script: combining the children's meshes belongs to the
// renderer, so it is a plain component.
using UnityEngine;

public class CombineChildren : MonoBehaviour
{
}
