/*
 * Destroys its own GameObject when something tagged Player hits it.
 */
using UnityEngine;
public class Rege:MonoBehaviour
{
	
	void Start()
	{
	}
	
	void Update()
	{
		
	}
	void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.tag=="Player")
			Destroy (this.collider.gameObject);
	}
}
