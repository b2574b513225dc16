/*
 * Reports the player as fallen, through GameManager and the player rigidbody, when it drops below
 * ResetY or touches an object tagged zemin. The height check runs once a second, starting
 * immediately. HizSifirla stops all linear and angular motion.
 */
using UnityEngine;

public class PlayerDownControl : MonoBehaviour {
	public float ResetY = -5f;
	// Use this for initialization
	void Start () {
		InvokeRepeating("resetControl", 0f, 1f);
	}

	void resetControl(){
		if (this.gameObject.transform.position.y < ResetY) {
			GameState.GameManager.Olay_OyuncuDustu (this, null);
			GameState.playerRigidBody.aktif180Sifirla(this, null);
		}
	}

	void OnCollisionEnter(Collision col){
		if (col.gameObject.CompareTag ("zemin")) {
			GameState.GameManager.Olay_OyuncuDustu(this, null);
			GameState.playerRigidBody.aktif180Sifirla(this, null);
		}
	}

	public void HizSifirla(){
		Rigidbody rb = GetComponent<Rigidbody>();
		rb.velocity = Vector3.zero;
		rb.angularVelocity = Vector3.zero;
	}
}
