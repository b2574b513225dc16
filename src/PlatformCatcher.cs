/*
 * Attached to moving platforms: while the object tagged Player is inside a platform's trigger, it
 * is parented to that platform and moves with it, and leaving the trigger returns it to the scene
 * root. On start each instance also records every PlatformCatcher transform by name, and the last
 * instance to start becomes the static i.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlatformCatcher : MonoBehaviour
{

	public GameObject playerGet;
	public static PlatformCatcher i;


	public Dictionary<string, Transform> platforms;
	public string[] platforms_keys;
	public Transform[] platforms_vals;
	
	void Start()
	{
		i = this;

		playerGet = GameObject.FindGameObjectWithTag ("Player");

		PlatformlariBul ();
	}

	void PlatformlariBul(){
		if (platforms != null)
			return;

		platforms = new Dictionary<string, Transform>();

		PlatformCatcher[] objects = FindObjectsOfType<PlatformCatcher>();
		foreach (PlatformCatcher catcher in objects) {
			// Platforms that share a name keep only the last one found.
			platforms[catcher.transform.name] = catcher.transform;
			platforms_keys = new string[platforms.Keys.Count];    
			platforms.Keys.CopyTo(platforms_keys, 0);    
			platforms_vals = new Transform[platforms.Values.Count];
			platforms.Values.CopyTo(platforms_vals, 0);  
		}

	}

	private void OnTriggerEnter(Collider other){
		if(other.gameObject == playerGet){
			other.gameObject.transform.parent = gameObject.transform;
		}
	}
	private void OnTriggerExit(Collider other){
		if(other.gameObject == playerGet){
			other.gameObject.transform.parent = null;
		}
	}
}
