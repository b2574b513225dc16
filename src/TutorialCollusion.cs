/*
 * Reports a player collision to the tutorial manager with this block's index. The block last
 * touched by anything, player or not, is skipped.
 */
using UnityEngine;

public class TutorialCollusion : MonoBehaviour
{	
	public int TutorialIdx;

	public static GameObject LastTrigger;
    void OnCollisionEnter(Collision col)
    {	    
		if(LastTrigger!=gameObject)
		{
			if (col.gameObject.CompareTag("Player"))
			{
				GameManagerTutorial.i.OnTutorialCollusion(TutorialIdx);
			}
		}

		LastTrigger = gameObject;
    }
}
