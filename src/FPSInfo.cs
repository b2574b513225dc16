/*
 * Declares framerate counter fields and a 0.5 second refresh interval, but Update leaves all of
 * them untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSInfo : MonoBehaviour
{
	private int m_frameCounter;
	private float m_timeCounter;

	public float m_lastFramerate;

	public float m_refreshTime = 0.5f;
	
	void Update() 
	{
		
	}
}
