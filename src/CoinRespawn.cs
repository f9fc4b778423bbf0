/*
 * Respawns a collected reward coin. When the player leaves this trigger while the parent coin's
 * renderer is off, it waits five seconds, shows the coin again and attaches a fresh CoinFX effect
 * under it.
 */
using UnityEngine;
using System.Collections;

public class CoinRespawn : MonoBehaviour {
    private GameObject 	m_RewardCoin;
    private GameObject m_CoinFX;
    private bool m_Respawning;

    /////////////////////////////////////////
    void Awake () {
        m_RewardCoin = transform.parent.gameObject;
    }


    /////////////////////////////////////////
    void OnTriggerExit(Collider pCollider) {
        // The flag blocks a second coroutine if the player exits again during the five-second
        // wait.
        if (pCollider.name == "Player" && !m_RewardCoin.renderer.enabled && !m_Respawning) {
            m_Respawning = true;
            StartCoroutine(Respawn());
        }
    }


    /////////////////////////////////////////
    IEnumerator Respawn() {
        yield return new WaitForSeconds(5);
        m_RewardCoin.renderer.enabled = true;
        m_Respawning = false;
        m_CoinFX = Instantiate(Resources.Load("Rewards/CoinFX"), m_RewardCoin.transform.position, m_RewardCoin.transform.rotation) as GameObject;
        m_CoinFX.transform.parent = m_RewardCoin.transform;
        m_CoinFX.name = "CoinFX";
    }
} // End of Class
