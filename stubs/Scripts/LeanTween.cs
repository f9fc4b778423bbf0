// Plain replacement of the third-party LeanTween library, written from what src/GreenVerticalScrewGui.cs calls:
// moveLocal moves an object's localPosition to the target over that time.
using System.Collections;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
	public static void moveLocal(GameObject pObject, Vector3 pTo, float pTime)
	{
		LeanTween tween = pObject.AddComponent<LeanTween>();
		tween.StartCoroutine(tween.Move(pObject.transform.localPosition, pTo, pTime));
	}

	IEnumerator Move(Vector3 pFrom, Vector3 pTo, float pTime)
	{
		for (float elapsed = 0; elapsed < pTime; elapsed += Time.deltaTime)
		{
			transform.localPosition = pFrom + (pTo - pFrom) * (elapsed / pTime);
			yield return null;
		}
		transform.localPosition = pTo;
		Destroy(this);
	}
}
