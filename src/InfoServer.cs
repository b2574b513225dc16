/*
 * Fetches map info over HTTP and passes the parsed result to a caller's callback. The static
 * MapInfoGetir runs a coroutine on the instance stored in i, which is set in Start, so a call
 * before that Start throws a NullReferenceException. MapInfoResult wraps the list because
 * JsonUtility needs an object at the root, and field names must match the JSON keys.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class InfoServer : MonoBehaviour {

    public delegate void MapInfoCallBack(MapInfoResult r);

	public static string InfoServerURL = "http://info.game-services.example/";

	public static InfoServer i;

	void Start () {
        i = this;
	}

	/// <summary>
	/// Starts the request on the shared instance and returns at once; the callback runs later, only
	/// when the request succeeds.
	/// </summary>
	public static void MapInfoGetir(string map, MapInfoCallBack callback)
	{
		i.StartCoroutine(i.MapInfoGetirRoutine(map, callback));
	}

	IEnumerator MapInfoGetirRoutine(string map, MapInfoCallBack callback)
    {
		string mapUrl = InfoServerURL + "/map/" + map;
		Debug.Log("mapUrl: " + mapUrl);
		WWW www = new WWW(mapUrl);
		yield return www;
		// On a network error the error is only logged, and the callback is never called, so
		// callers get no failure signal.
		if (www.error == null) {
			callback(JsonUtility.FromJson<MapInfoResult>(www.text.Trim()));
		} else {
			Debug.LogError(www.error);
		}
    }
}

[Serializable]
public class MapInfoResult 
{
	public List<MapInfo> mapinfos;
}

[Serializable]
public class MapInfo 
{
	public string map;
	public string ipport;
    public string server;
	public int user;
}
