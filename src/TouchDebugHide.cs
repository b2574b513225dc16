/*
 * Hides the target object on Start and shows it again 2 seconds later through a name-based Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchDebugHide : MonoBehaviour 
{
	public GameObject goToHide;

	void Start () {
		goToHide.SetActive (false);
		Invoke ("Show",2f);
	}

	void Show()
	{
		goToHide.SetActive (true);
	}
}
