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
		float duration = animationClip.frameRate * animationClip.length;
		float absoluteFrameSec = (float)(((GameState.ServerTime + elapsed) * animationClip.frameRate) % duration);

		anim.Play(anim.GetCurrentAnimatorStateInfo(0).fullPathHash, 0, (float)(1f / duration * absoluteFrameSec));
	}

	void Update(){
		serverTime = GameState.ServerTime;

		elapsed = Time.time - GameState.ServerTimeChecked;

	}
}
