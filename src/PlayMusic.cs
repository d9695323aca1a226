/*
 * Component whose Start is empty; it has no other behaviour.
 */
using UnityEngine;

public class PlayMusic : MonoBehaviour
{
	
	
	void Start ()
	{
	
	}
	
	
}
