using UnityEngine;

/// <summary>
/// Swaps the static column for the looping one when SwapColumns runs, then turns itself off so the
/// swap happens only once.
/// </summary>
public class RocketRideColumnSwapTrigger : MonoBehaviour
{
    private GameObject m_LoopingColumn;

    /********************************
     * Unity functions
     */

    // Use this for initialization
    void Start()
    {
        //get the member references
        m_LoopingColumn = GameObject.Find("/CenterColumn/Center_Column_Loop");

        if (m_LoopingColumn == null)
        {
            Debug.Log("LoopingColumn is null!");
        }

        //Deactivate column objects
        m_LoopingColumn.SetActiveRecursively(false);
    }

    /********************************
     * Private functions
     */
    private void SwapColumns()
    {
        m_LoopingColumn.SetActiveRecursively(true);
        m_LoopingColumn.animation.Play("idle");

        //Deactive this object!
        gameObject.SetActiveRecursively(false);
    }
}
