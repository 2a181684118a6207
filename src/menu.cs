/*
 * Unity component whose empty Start and Update hooks add no behaviour.
 */
using UnityEngine;
public class menu:MonoBehaviour
{
	
	void Start()
	{
	}
	
	void Update()
	{
		
	}
}
