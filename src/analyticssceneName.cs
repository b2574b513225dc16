/*
 * Lives across scenes. Once a minute, starting one minute in, it sends an analytics event with the
 * active scene name and a running minute count.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class AnalyticsSceneName : MonoBehaviour
{
	/// <summary>
	/// It is static and the object persists, so the count keeps rising across scenes; the third
	/// send reports 3.
	/// </summary>
	public static int say_dk;

	// Use this for initialization
	void Start ()
	{
		InvokeRepeating ("SceneNameGonder", 60f, 60f);
		DontDestroyOnLoad (gameObject);
	}

	void SceneNameGonder ()
	{
        say_dk++;

		string sceneName = SceneManager.GetActiveScene ().name;


		Analytics.CustomEvent ("scene", new Dictionary<string, object> 
			{ 
			{ "scene", sceneName },
			{ "say_dk", say_dk}
			}
		);


	}
}
