/*
 * Handles a player entering a portal by picking an exit, switching the surf map and skybox to the
 * map named for that exit, and moving the player there facing the exit. It then launches the
 * player forward and slows time to 0.3, which Update eases back to 1. PortalHarita and PortalCikis
 * are parallel arrays indexed by portal.
 */
using UnityEngine;

public class PortalManager : MonoBehaviour {
	public HaritaBilgi haritaBilgi;
	public GamaManagerSurf gameManagerSurf;

	public string[] PortalHarita;
	public Transform[] PortalCikis;
	private GameObject playerCollided;

	public int TestPortal = -1;

	
	// Use this for initialization
	void Start () {
		GameState.portalManager = this;
	}

	int SurfHaritaIdxBul(int portalIdx){
		string haritaIsim = PortalHarita[portalIdx];

		for (int i = 0; i < haritaBilgi.IsımlerSurf.Length; i++) {
			if (haritaIsim == haritaBilgi.IsımlerSurf[i])
				return i;
		}
		// Callers index SurfHaritalar with the result, so every PortalHarita entry must appear in
		// IsımlerSurf.
		return -1;
	}

	public void Update(){
		if (Time.timeScale < 1f) {
			if(!GameState.Paused){
				float v = Time.timeScale;
				// Closes a fraction of the remaining gap each frame: at scale 0.3, a 0.005 s
				// scaled delta gives t 0.01 and 0.3 becomes 0.307, and above 0.95 it snaps to 1.
				v = Mathf.Lerp(v, 1f, Time.deltaTime / 0.5f);
				Time.timeScale = v;
				if (v > 0.95) {
					Time.timeScale = 1f;
					Debug.Log("slow mo bitti");
				}
			}
		}
	}

	public void Olay_PortalGirildi(object gonderen, object veri){
		Rigidbody collidedRB = GameState.gameManagerSingle.m_playerRigidBody;

		Vector3 eskiHiz = collidedRB.velocity;
		Debug.Log(eskiHiz.z);

		GameState.gameManagerSingle.SurfSkyboxAyarla(0);


		int portalIdx = Random.Range(0, PortalCikis.Length);

		// TestPortal overrides the random choice only when it is a valid exit index.
		if (TestPortal > -1 && TestPortal < PortalCikis.Length) {
			portalIdx = TestPortal;
		}

		int surfHaritaIdx = SurfHaritaIdxBul(portalIdx);
		GameState.gameManagerSingle.SurfSkyboxAyarla(surfHaritaIdx);
        foreach (var harita in gameManagerSurf.SurfHaritalar)
        {
            harita.SetActive(false);
        }
        gameManagerSurf.SurfHaritalar[surfHaritaIdx].SetActive(true);
		
		if(veri != null){
			playerCollided = ((Collider)veri).gameObject;
		}

		playerCollided.transform.position = PortalCikis[portalIdx].position;

		playerCollided.transform.rotation = PortalCikis[portalIdx].rotation; //cikisa dogru bak

		Debug.Log(collidedRB.velocity);
		Time.timeScale = 0.3f;
		Debug.Log("slow mo basla");
		Vector3 newHiz = Vector3.forward * 15f;
		collidedRB.velocity = PortalCikis[portalIdx].TransformDirection(newHiz);
		Debug.Log(collidedRB.velocity);

		GameState.mapIdx = surfHaritaIdx;
		GameState.MPManager.MapChanged();
	}
}
