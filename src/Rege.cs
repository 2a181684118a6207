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
		if(collision.collider.tag=="player")
			Destroy (this.collider.gameObject);
	}
}
