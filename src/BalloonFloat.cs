/*
 * Pushes the rigidbody upward every frame from an endless coroutine and destroys the object once
 * it climbs to height 100.
 */
using UnityEngine;
using System.Collections;

public class BalloonFloat : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		StartCoroutine(Rise());
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.y >= 100.0f)
			Destroy(gameObject);
	}
		
	IEnumerator Rise()
	{
        float strength = 12.5f;
        while(true)
        {
            float s = 6f;
         	Mathf.Pow(strength * 500f, 1f / s);
                        
            rigidbody.AddForce(Vector3.up * s);
            // Yielding a plain value resumes the loop on the next frame.
            yield return strength;
        }
	}
}
