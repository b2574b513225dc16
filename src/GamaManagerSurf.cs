/*
 * Runs surf-mode rounds on top of the shared GameManager. Start registers this object as
 * GameState.GameManager, takes the global manager, and starts a round. A round places the player
 * at the chosen map's spawn, shows only that map, and sets snow particles and the skybox. Game
 * events are passed on to the global manager. A fall sets playerDustu, and a completed level is
 * also turned into a fall.
 */
using UnityEngine;

public class GamaManagerSurf : MonoBehaviour, IGameManager
{
			public Transform[] SurfBaslangiclar;
			public GameObject[] SurfHaritalar;
			public HaritaBilgi haritaBilgiPrefab;

			private GameManager gm = null;
			private bool playerDustu;

			private void Awake () {
						GameManagerHelpers.EditordenBaslatmaFixi ();
			}

			void Start () {
						Baglantilar ();

						StartGame ();
			}

			public void StartGame () {

						// After a fall, the restart skips placement here.
						// GameManager.Olay_OyuncuDustu already calls baslangicAyarlama itself,
						// unless the level was completed.
						if (!playerDustu) {
									baslangicAyarlama ();
						}

						GameState.gameManagerSingle.StartGame ();
						SkyBoxAyarla ();
						GameState.gameManagerSingle.baslangiclarlGizle ();
			}

			// Ingame classlari bul baglantilari kur
			void Baglantilar () {
						GameState.GameManager = this;

						gm = GameState.gameManagerSingle;

						if (gm == null) {
									Debug.LogError ("GameManagerSurf couldn't find global GameManager");
						}
			}

			public void baslangicAyarlama () {
						// A new random map is drawn only after a fall or when no map is chosen
						// (mapIdx -1), and then only if random maps are on or mapIdx is -1. For
						// example, a first start with mapIdx 3 and randomMap off keeps map 3.
						if (playerDustu || GameState.mapIdx == -1) {
									if (GameState.randomMap || GameState.mapIdx == -1) {
												print ("@@@len: " + haritaBilgiPrefab.SurfHaritaSkybox.Length);
												print ("GameState.OyunMode == OyunMode.Surf");
												GameState.mapIdx = Random.Range (0, haritaBilgiPrefab.SurfHaritaSkybox.Length);
												print ("GameState.mapIdx: " + GameState.mapIdx);
									}
						}

						int mapIdx = GameState.mapIdx;
						// SurfBaslangiclar and SurfHaritalar are indexed by the same mapIdx, so
						// both need an entry for every index the random draw can return, which is
						// up to SurfHaritaSkybox.Length - 1.
						gm.m_player.transform.position = SurfBaslangiclar [mapIdx].position;
						gm.m_player.transform.rotation = SurfBaslangiclar [mapIdx].rotation;

						// This runs after the rotation is copied because the random offset is
						// taken along the spawn's own right and forward axes.
						gm.RandomizePlayerLocation ();

						foreach (GameObject surf in SurfHaritalar) {
									surf.SetActive (false);
						}
						SurfHaritalar [mapIdx].SetActive (true);

						GameState.MPManager.MapChanged ();
			}

			public void SkyBoxAyarla () {
						int mapIdx = GameState.mapIdx;

						gm.ParticleKarlar.SetActive (true);

						if (mapIdx == 10) {
									// 10. Hill
									gm.ParticleKarlar.SetActive (false);
						} else if (mapIdx == 11) {
									// 11. Canyon
									gm.ParticleKarlar.SetActive (false);
						} else if (mapIdx == 12) {
									// 12. Ice Spike
									gm.ParticleKarlar.SetActive (false);
						}

						gm.SurfSkyboxAyarla (GameState.mapIdx);
			}

			#region GameEvents
			public void Olay_CarpismaSkorKutusu (object gonderen, object veri) {
						gm.Olay_CarpismaSkorKutusu (gonderen, veri);
			}

			public void Olay_CarpismaZiplamaKutusu (object gonderen, object veri) {
						gm.Olay_CarpismaZiplamaKutusu (gonderen, veri);
			}

			public void Olay_OyuncuDustu (object gonderen, object veri) {
						playerDustu = true;
						gm.Olay_OyuncuDustu (gonderen, veri);
			}

			public void Olay_LevelTamamlandi (object gonderen, object veri) {
						gm.Olay_LevelTamamlandi (gonderen, veri);

						Olay_OyuncuDustu (null, null);
			}
			#endregion GameEvents
}
