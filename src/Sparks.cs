/*
 * Spawns a PowerSparks particle object at a fixed world position and destroys it one second later,
 * repeating for as long as the MakeSparks coroutine runs. Each copy is destroyed before the next
 * one is made, so this loop has at most one alive at a time.
 */
using UnityEngine;
using System.Collections;

public class Sparks : MonoBehaviour
{
    private bool m_ShowGui;
    private Camera m_MainCamera;
    private Camera m_PowerBoxCamera;
    private GameObject m_MalePower;
    private Animation m_MalePowerAnim;
    private GameObject m_Player;

    IEnumerator MakeSparks()
    {
        while (true)
        {
            GameObject sparks;

            // The sparks use world coordinates and get no parent, so they do not follow this
            // object.
            sparks = Instantiate(Resources.Load("RcCarGame/PowerSparks"), new Vector3(16.89372f, 3.412304f, 77.53207f), Quaternion.Euler(Vector3.zero)) as GameObject;
            sparks.name = "SparkParticles";

            yield return new WaitForSeconds(1f);

            Destroy(sparks);
        }

    }
}
