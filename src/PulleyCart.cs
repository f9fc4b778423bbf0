using System.Collections;
using UnityEngine;

/// <summary>
/// Trigger volume that catches dropped items and places them at fixed spots in the cart.
/// </summary>
public class PulleyCart : MonoBehaviour
{

    private bool m_FirstItemSet;

    private void Start()
    {
        m_FirstItemSet = false;
    }

    private void OnTriggerEnter(Collider pCollider)
    {
        Transform itemTransform;
        GameObject collidedObj = pCollider.gameObject;

        // don't want the magnet to trigger the cart, but the items it is releasing - making the cart act like a net
        if (collidedObj.name != "Magnet")
        {
            // turn it from physics object to static
            Destroy(collidedObj.rigidbody);
            Destroy(collidedObj.collider);

            // make parent DropHelper object so it won't stack the same one on top of itself
            itemTransform = collidedObj.transform;
            // Parenting under DropHelper keeps caught items moving with the cart.
            itemTransform.parent = this.transform.Find("DropHelper").transform;

            // The second item fills the last spot, then the cart's own trigger is removed so no
            // more items are caught, and the train is told to leave.
            if (m_FirstItemSet)
            {
                itemTransform.localPosition = new Vector3(-0.2018982f, 1.652267f, 0.6443443f);
                itemTransform.eulerAngles = new Vector3(341.7433f, 0, 63.83016f);
                Destroy(collider);
                StartCoroutine(MoveTrain());
            }
            else
            {
                itemTransform.localPosition = new Vector3(-0.1017632f, 1.667823f, -1.246037f);
                itemTransform.eulerAngles = new Vector3(22.79132f, 0.9797416f, 287.713f);
                m_FirstItemSet = true;
            }
        }
    }

    IEnumerator MoveTrain()
    {
        // Gives the second item a moment to settle before the train moves.
        yield return new WaitForSeconds(3.0f);
        Messenger.Invoke("PulleyMoveTrain");
    }
}
