/*
 * Removes the item on load if the player already holds achievement (4, 3).
 */
using UnityEngine;

public class PulleyItem : MonoBehaviour
{
    public WeightTypeEnum m_Weight;    
 
    void Awake()
    {
        if (PlayerData.HasAchievement(4, 3))
        {
            Destroy(gameObject);
        }
    }   
   
}
