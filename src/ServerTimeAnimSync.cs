/*
 * Lines up an Animator's first clip with the server clock, so each client shows the same frame.
 */
using UnityEngine;

public class ServerTimeAnimSync : MonoBehaviour {
	double serverTime = 0;
	
	Animator anim;

	float elapsed = 0;
	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator> ();
	}

	public void SyncAnim () {
		elapsed = Time.time - GameState.ServerTimeChecked;
		
		AnimationClip animationClip = anim.runtimeAnimatorController.animationClips [0];
		float totalFrames = animationClip.frameRate * animationClip.length;
		// The frame is server time plus the seconds since the last check, wrapped to the clip: 30
		// fps and 2 s give 60 frames, and 11 s gives 330 % 60 = 30, played at normalized time 0.5.
		float currentFrame = (float)(((GameState.ServerTime + elapsed) * animationClip.frameRate) % totalFrames);

		anim.Play(anim.GetCurrentAnimatorStateInfo(0).fullPathHash, 0, 1f / totalFrames * currentFrame);
	}

	void Update(){
		serverTime = GameState.ServerTime;

		elapsed = Time.time - GameState.ServerTimeChecked;

	}
}
