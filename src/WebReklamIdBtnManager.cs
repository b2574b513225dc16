/*
 * Debug actions for the WebReklamId singleton: show the current pick in DebugHook.txtInfoText,
 * refetch, force the test ids, or sample the weighted choice. Start needs DontDestorysCanvas.i to
 * exist already and makes that canvas visible.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WebReklamIdBtnManager : MonoBehaviour {

	public WebReklamIdBtnManager ()
	{
	}

	public void basInfo()
	{
		var rr = WebReklamId.randomReklam;
		if (rr == null)
		{
			DebugHook.txtInfoText = "GlobalsWebReklamId == null";
			return;
		}

		string info = "random reklam:\n";

		// Shows 60 unless the fetched wait is positive.
		int sayac = 60;
		if (WebReklamId.wait>0)
		{
			sayac = WebReklamId.wait;
		}

		info += rr.alias + "\n";
		info += rr.andinters + "\n";
		info += rr.andreward + "\n";
		info += rr.iosinters + "\n";
		info += rr.iosreward + "\n";
		info += "sayac:" + sayac.ToString () + "\n";
		DebugHook.txtInfoText = info;
	}

	void Start()
	{
        DontDestorysCanvas.i.gameObject.SetActive(true);
	}

	public void getRandomReklam()
	{
		WebReklamId.i.getRandomReklam ();
	}

	/// <summary>
	/// Draws 100000 picks and logs a count per alias. For weights 5, 3, 2 the counts should come
	/// out near 50000, 30000 and 20000.
	/// </summary>
	public void RandomReklamIdTest()
	{
		Debug.Log ("------");

		var dict = new Dictionary<string, int> ();
		for (int i = 0; i < 100000; i++) 
		{
			var rr = WebReklamId.i.RandomReklamId ();
			if (!dict.ContainsKey (rr.alias))
			{
				dict.Add (rr.alias, 0);
			}
			dict [rr.alias] = dict [rr.alias]+1;
		}

		foreach (var item in dict)
		{
			Debug.Log (item.Key + " " + item.Value);
		}
	}

	public void ForceTestReklam()
	{
		Debug.Log ("ForceTestReklam");
		WebReklamId.i.ForceTestReklam ();
	}
}
