/*
 * Keeps this object at the player rigidbody's position plus offset each frame, once GameState has
 * a player.
 */
using UnityEngine;

public class PlayeraTasi : MonoBehaviour {
	public Vector3 offset;

	void Update(){
		if (GameState.playerRigidBody != null) {
			transform.position = GameState.playerRigidBody.gameObject.transform.position + offset;
		}
	}
}
