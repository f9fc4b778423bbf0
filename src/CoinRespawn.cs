using UnityEngine;
using System.Collections;

/// <summary>
/// Trigger script on a child of the coin; the parent object is the coin whose renderer is toggled.
/// </summary>
public class CoinRespawn : MonoBehaviour {
    private GameObject 	m_RewardCoin;
    private GameObject m_CoinFX;

    /////////////////////////////////////////
    void Awake () {
        m_RewardCoin = transform.parent.gameObject;
    }


    /////////////////////////////////////////
    void OnTriggerExit(Collider pCollider) {
        // Only respawns a coin already hidden, so leaving an uncollected coin's area does nothing.
        if (pCollider.name == "Player" && !m_RewardCoin.renderer.enabled) {
            StartCoroutine(Respawn());
        }
    }


    /////////////////////////////////////////
    IEnumerator Respawn() {
        // Each exit while the coin is hidden starts another wait, so repeated exits can spawn
        // several CoinFX.
        yield return new WaitForSeconds(5);
        m_RewardCoin.renderer.enabled = true;
        m_CoinFX = Instantiate(Resources.Load("Rewards/CoinFX"), m_RewardCoin.transform.position, m_RewardCoin.transform.rotation) as GameObject;
        m_CoinFX.transform.parent = m_RewardCoin.transform;
        m_CoinFX.name = "CoinFX";
    }
} // End of Class
