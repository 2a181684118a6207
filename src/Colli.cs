/*
 * Unity component whose empty Start and Update hooks add no behaviour.
 */
using UnityEngine;
public class Colli:MonoBehaviour
{
	
	void Start()
	{
	}
	
	void Update()
	{
		
	}
}
