/*
 * Holds the gameplay state shared by every game mode. Awake publishes this instance as
 * GameState.gameManagerSingle and additively loads the scene for the current mode. The mode
 * component in that scene drives rounds by calling StartGame and forwarding collision, fall and
 * level-complete events here. Each round resets physics, timer, score and UI. On a fall or level
 * end it stores the score, shows the scoreboard, updates rank and coin text, and adds to the daily
 * quest, boost-case and lifetime totals kept in Prefs and PlayerPrefs. The coin start snapshot and
 * LevelSonu.KaydedilenPuan carry state between these calls.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.CrossPlatformInput;
using UI = UnityEngine.UI;

public class GameManager : MonoBehaviour
{
			// Ingame Classlari
			[HideInInspector]                        public GameObject m_player;
			[HideInInspector]                        public RigidbodyFirstPersonController m_playerController;
			[HideInInspector]                        public PlayerAudioControl m_playerAudio;
			[HideInInspector]                        public TimeManager m_TimeManager;
			[HideInInspector]                        public ScoreManager m_ScoreManager;
			[HideInInspector]                        public ScoreBoardManager m_ScoreBoardManager;

			public RectTransform m_PanelRankedEndGame;
			public GameObject m_oyunSonuTacAnimasyonu;
			int rank_id;
			string rank_str;
			public Canvas m_MobileSingleStickControlCanvas;
			public Animator m_AnimNewRank;
			public UI.RawImage r_avatar;
			public HaritaBilgi haritaBilgiPrefab;
			public GameObject btnEasy, btnPro;
			public RandomSkybox randomSkybox;
			public GameObject PanelFbFriendScores, PanelFbFriendScore;
			public GameObject ParticleKarlar;
			public GameObject[] showcaseGizlenecekler;
			KnifeController knifeController;
			Joystick joystick;
			public Rigidbody m_playerRigidBody;
			Light directionalLight;
			public GameObject RankPanel3D;
			public SpriteRenderer OldRank3D, NewRank3D;
			public TextMesh RankText3D;
			bool NewRankAktif;

			// Darbe ve Skor Carpanlari
			[HideInInspector]                        public float BpCarpan = 1f;
			[HideInInspector]                        public float SkorCarpan = 1f;

			// GA Degiskenleri
			int say_dusme, say_sn, say_coin, toplam_oyun, toplam_sure;

			// Coin Degiskenleri
			int coinstart;
			public int totalcoin;

			/// <summary>
			/// This has to happen in Awake: the additively loaded mode scene reads
			/// GameState.gameManagerSingle in its own Start.
			/// </summary>
			void Awake () {
						GameState.gameManagerSingle = this;
						GameModeSceneYukle ();
			}

			// Ingame classlari bul baglantilari kur
			void Baglantilar () {
						// The player, light and joystick references found here are used by every
						// round method, so Start must have run before StartGame or any event
						// handler.
						m_player = GameObject.FindGameObjectWithTag ("Player");

						directionalLight = GameObject.FindGameObjectWithTag ("mainLight").GetComponent<Light> ();

						joystick = FindObjectOfType<Joystick> ();

						m_playerController = m_player.GetComponent<RigidbodyFirstPersonController> ();
						m_playerAudio = m_player.GetComponent<PlayerAudioControl> ();
						knifeController = m_player.GetComponent<KnifeController>();
						m_playerRigidBody = m_player.GetComponent<Rigidbody> ();

						m_TimeManager = GetComponent<TimeManager> ();
						m_ScoreManager = GetComponent<ScoreManager> ();
						m_ScoreBoardManager = GetComponent<ScoreBoardManager> ();

						if (!m_player) {
									Debug.LogError ("Player not found, please report to drarotor");
						}

						if (!directionalLight) {
									Debug.LogError ("directionalLight not found, please report to drarotor");
						}

						if (!joystick) {
									Debug.LogWarning ("joystick not found, please report to drarotor");
						}
			}

			/// <summary>
			/// The offset is relative to the player's current facing. It moves up to 1.5 units
			/// sideways and up to 0.5 forward or back. For example, a roll of 1.0 and -0.2 moves
			/// the player one unit right and 0.2 back.
			/// </summary>
			public void RandomizePlayerLocation () {
						Debug.Log ("RandomizePlayerLocation");
						// random bir offset ile baslangica gir
						Vector3 playerNewPos = m_player.transform.position;
						playerNewPos += m_player.transform.right * Random.Range (-1.5f, 1.5f);
						playerNewPos += m_player.transform.forward * Random.Range (-.5f, .5f);

						m_player.transform.position = playerNewPos;
			}

			public void StartGame () {
						GameState.DieOnLevelComplete = false;
						GameState.SurfSliding = false;
						GameState.TapMode = false;
						GameState.gameStarted = true;
						// The vertical speed cap is reset on every round.
						m_playerController.MaxHizY = 15;

						if (Prefs.ControlType == ControlTypes.Tap) {
									GameState.TapMode = true;
						}

						// Sahne Ilk Ayarlamalar
						GameState.b_casualBaslangicAyarlandi = false;
						GameState.b_levelTamamlandi = false;

						// The body stays kinematic while the scene is being prepared, so that
						// setup does not start any motion.
						m_playerRigidBody.isKinematic = true;
						m_playerController.m_Jump = false;

						LevelSonu.KaydedilenPuan = 0;

						sahneyiHazirla ();
						baslangiclarlGizle ();
						rankGuncelle ();

						if (GameState.AnalyticsManager != null)
									GameState.AnalyticsManager.AnalyticsOyunBaslatildi ();


						// Facebook panel ayarla
						FacebookPanelleriAyarla ();

						// Butonlari sifirla
						knifeController.Yenile ();

						ResetGameStatus ();

						m_playerRigidBody.velocity = Vector3.zero;
						m_playerRigidBody.angularVelocity = Vector3.zero;
						// Physics is re-enabled only when the tutorial hint has been shown and the
						// in-game options menu exists and is closed. Otherwise the player stays
						// frozen at the spawn.
						if (TutorialHintManager.hintShown && OptionsIngameManager.i != null && !OptionsIngameManager.i.isShowing)
									m_playerRigidBody.isKinematic = false;

						KolaylastirKontrol ();

						// The animation sync is delayed half a second instead of being run right
						// away.
						Invoke ("syncanim", .5f);

						// Coin baslangicini al
						coinstart = InventoryHelpers.Coin;
						totalcoin = InventoryHelpers.Coin;
			}

			void syncanim () {
						Debug.LogWarning ("StartGame: syncanim Invoke");
						Network.SyncAnims ();
			}

			void Start () {
						// Any setup failure is logged and then rethrown, so Unity still reports
						// the exception.
						try {
									Prefs.FirstStart = false;

									GravityAyarla ();

									Baglantilar ();

									m_playerRigidBody.isKinematic = true;
									GameState.haritaBilgi = haritaBilgiPrefab;
									GameState.ScoreboardRandom = false;

									// say_sn counts seconds since this component started, across
									// all rounds. It is sent only in the level_exit analytics
									// event.
									InvokeRepeating ("say_saniye", 1f, 1f);
						} catch (System.Exception e) {
									Debug.LogError (e);
									Debug.LogError (e.Message);
									throw;
						}
			}

			void GravityAyarla () {
						// Surf uses Earth-like gravity. Every other mode uses the stronger -13.5
						// value.
						if (GameState.OyunMode == OyunMode.Surf)
									Physics.gravity = new Vector3 (0, -9.8f, 0);
						else
									Physics.gravity = new Vector3 (0, -13.5f, 0);
			}

			void GameModeSceneYukle () {
						// Game scene yukle
						if (GameState.OyunMode == OyunMode.Casual || GameState.OyunMode == OyunMode.Competitive) {
									SceneManager.LoadScene ("gameCasualCompetitive", LoadSceneMode.Additive);
						} else if (GameState.OyunMode == OyunMode.Surf) {
									SceneManager.LoadScene ("gameSurf", LoadSceneMode.Additive);
						} else if (GameState.OyunMode == OyunMode.Parkour) {
									SceneManager.LoadScene (GameState.ParkourSceneNames [GameState.ParkourMap], LoadSceneMode.Additive);
						} else if (GameState.OyunMode == OyunMode.Infinite) {
									SceneManager.LoadScene (GameState.InfiniteSceneNames [GameState.InfiniteMap], LoadSceneMode.Additive);
						} else if (GameState.OyunMode == OyunMode.Speedrun) {
									SceneManager.LoadScene (GameState.SpeedrunSceneNames [GameState.SpeedrunMap], LoadSceneMode.Additive);
						} else if (GameState.OyunMode == OyunMode.Showcase) {
									SceneManager.LoadScene ("gameShowcase", LoadSceneMode.Additive);
						}
			}

			/// <summary>
			/// Puts the end-of-round UI back into its hidden state and restarts the timer from zero
			/// for a new round.
			/// </summary>
			void ResetGameStatus () {
						m_PanelRankedEndGame.localPosition = Vector3.zero;
						m_PanelRankedEndGame.gameObject.SetActive (false);
						m_oyunSonuTacAnimasyonu.SetActive (false);

						if (Prefs.ControlType != ControlTypes.Tap) {
									m_MobileSingleStickControlCanvas.gameObject.SetActive (true);
									m_MobileSingleStickControlCanvas.enabled = true;
						}

						m_AnimNewRank.gameObject.SetActive (false);

						btnEasy.SetActive (false);
						btnPro.SetActive (false);

						m_ScoreManager.Score = 0;

						// The scoreboard's Start is called directly to re-initialise it each
						// round, and then the scoreboard is hidden.
						m_ScoreBoardManager.Start ();
						m_ScoreBoardManager.Hide ();

						m_TimeManager.ResetTimer ();
						m_TimeManager.StartTimer ();

						if (joystick) {
									joystick.OnEnable ();
						}

						if (ControlTypesManager.i) {
									ControlTypesManager.i.Reload ();
								
						}
			}

			void FacebookPanelleriAyarla () {
						Debug.Log ("GameState.FB == null");
						PanelFbFriendScores.SetActive (false);
			}

			// Gelen index skyboxu aktif eder ve ambienti ayarlar
			public void SurfSkyboxAyarla (int mapIdx) {
						// The random skybox is changed first, and the map's own skybox then
						// replaces it. The skybox, ambient intensity and cubemap arrays are all
						// indexed by the same mapIdx.
						randomSkybox.SkyboxDegistirRandom ();
						RenderSettings.skybox = haritaBilgiPrefab.SurfHaritaSkybox [mapIdx];
						RenderSettings.ambientIntensity = haritaBilgiPrefab.SurfSkyboxAmbientIntensity [mapIdx];

						RenderSettings.defaultReflectionMode = UnityEngine.Rendering.DefaultReflectionMode.Custom;
						RenderSettings.customReflection = haritaBilgiPrefab.SurfHaritaSkyboxCubemap [mapIdx];

						// Refreshes the environment lighting so that the new skybox and reflection
						// cubemap take effect.
						DynamicGI.UpdateEnvironment ();
			}

			public void ShowcaseHudGizle () {
						for (int i = 0; i < showcaseGizlenecekler.Length; i++) {
									showcaseGizlenecekler [i].SetActive (false);
						}
			}

			// Genel baslangic ayarlarini yap
			void sahneyiHazirla () {
						// shadowlar kapatilabilir
						if (!GameState.Options.Golge) {
									directionalLight.shadows = LightShadows.None;
						}
			}

			// Teleportlar gozukmesin diye opaclari siliyoruz
			public void baslangiclarlGizle () {
						// Every object tagged spawn must have a MeshRenderer, because its renderer
						// is used without a null check.
						GameObject[] tagObjects = GameObject.FindGameObjectsWithTag ("spawn");

						foreach (GameObject tagObject in tagObjects) {
									tagObject.GetComponent<MeshRenderer> ().enabled = false;
						}
			}

			void rankGuncelle () {
						rank_str = GameManagerHelpers.RankBelirle ();
						rank_id = GameManagerHelpers.RankIndexBul (rank_str);
			}

			void ScoreBoardGoster () {
						m_ScoreBoardManager.Show (m_ScoreManager.Score, m_TimeManager.Seconds);
			}

			public void NewRank3DGoster () {
						Debug.LogWarning ("NewRank3DGoster()");
						bool rankChanged = false;

						// The total is saved first so that the rank check below sees the points
						// just earned. rank_id is then refreshed from the new total.
						ToplamPuanGuncelle ();

						rankChanged = GameManagerHelpers.rankDegisimKontrol (rank_id);

						rankGuncelle ();

						if (rankChanged) {
									RankPanel3D.gameObject.SetActive (true);

									// The old-rank sprite is read from the index just below the
									// new rank.
									int oldRank = rank_id - 1;
									OldRank3D.sprite = m_ScoreBoardManager.replaceImages [oldRank];
									NewRank3D.sprite = m_ScoreBoardManager.replaceImages [rank_id];
									RankText3D.text = rank_str.ToUpper ();

									rankChanged = false;

									NewRankAktif = true;

									// The 3D rank panel closes itself after 8 seconds.
									// NewRankAktif makes the next fall screen play the new-rank
									// animation.
									Invoke ("Rank3dClose", 8);
						}
			}

			public void Rank3dClose () {
						RankPanel3D.gameObject.SetActive (false);
			}

			#region GameEvents
			public void Olay_OyuncuDustu (object gonderen, object veri) {
						// Death CONTROL
						DeathControlPanel.AddDeath (Prefs.ServerNick);

						GameState.gameStarted = false;

						// GA
						say_dusme++;

						if (joystick) {
									joystick.OnDisable ();
						}

						// control typeslar kapatiliyor
						if (ControlTypesManager.i) {
									ControlTypesManager.i.DisableAll ();
						}

						// After a plain fall, the mode component places the player and sets the
						// skybox for the next round. After a completed level this step is skipped.
						if (!GameState.b_levelTamamlandi) {
									GameState.GameManager.baslangicAyarlama ();
									GameState.GameManager.SkyBoxAyarla ();
						}

						GameManagerHelpers.ScoreRegister (m_ScoreManager.Score, m_TimeManager.Seconds);

						m_playerRigidBody.isKinematic = true;
						m_TimeManager.StopTimer ();
						m_MobileSingleStickControlCanvas.enabled = false;

						m_playerAudio.DisableSound ();

						CoinHesapla ();

						m_ScoreBoardManager.HideScoreBoardButtons ();
						m_ScoreBoardManager.Show (m_ScoreManager.Score, m_TimeManager.Seconds);

						// When an ad wait is flagged, the scoreboard buttons appear only after
						// GameState.ScoreboardReklamBekle.
						if (!GameState.reklam_beklendi) {
									m_ScoreBoardManager.ShowScoreBoardButtons ();
						} else {
									m_ScoreBoardManager.ShowScoreBoardButtonsDelay (GameState.ScoreboardReklamBekle);
						}

						if (GameState.AnalyticsManager != null)
									GameState.AnalyticsManager.AnalyticsPlayerDustu (m_ScoreManager.Score, m_TimeManager.Seconds, GameState.LastPlane);

						if (SocketStatsManager.i != null)
									SocketStatsManager.i.AnalyticsPlayerDustu (m_ScoreManager.Score, m_TimeManager.Seconds, GameState.LastPlane, "no");

						if (GameState.ReklamInterstitial != null) {
									GameState.ReklamInterstitial.ReklamiGoster ();
								
						} else {
									Debug.Log ("!! GameState.ReklamInterstitial null");
						}

						ToplamPuanGuncelle ();

						// Lifetime game count and play seconds are read, increased by this round,
						// and written back to PlayerPrefs.
						toplam_oyun = PlayerPrefs.GetInt ("toplam_oyun");
						toplam_sure = PlayerPrefs.GetInt ("toplam_sure");
						toplam_oyun++;
						toplam_sure += m_TimeManager.Seconds;
						PlayerPrefs.SetInt ("toplam_oyun", toplam_oyun);
						PlayerPrefs.SetInt ("toplam_sure", toplam_sure);

						bool rankChanged = GameManagerHelpers.rankDegisimKontrol (rank_id);

						rankGuncelle ();

						Debug.Log ("rank_degisti: " + rankChanged);
						print (rank_id + " " + rank_str);

						m_ScoreBoardManager.RankResmiDegistir (rank_id);
						m_ScoreBoardManager.RankTextDegistir (rank_str);

						// ekranin boyutunu resmin devasa boyutundan kurt
						int backgroundHeight = 107;
						if (NewRankAktif) {
									m_AnimNewRank.gameObject.SetActive (true);
									// The Animator is looked up again only after activation,
									// because GameObject.Find returns active objects only.
									m_AnimNewRank = GameObject.Find ("PanelNewRank").GetComponent<Animator> ();
									backgroundHeight = 122;
									m_AnimNewRank.SetTrigger ("Oynat");

									NewRankAktif = false;
						}

						// The scoreboard background is 107 tall normally, or 122 when the new-rank
						// banner is shown.
						m_ScoreBoardManager.background.sizeDelta = new Vector2 (m_ScoreBoardManager.background.sizeDelta.x, backgroundHeight);

						Prefs.QuestDailyGameCount++;
						Prefs.QuestDailyScore += m_ScoreManager.Score;
						Prefs.QuestDailyPlayTime += m_TimeManager.Seconds;

						if (QuestManager.i != null)
									QuestManager.i.ReloadQuestData ();

						Prefs.BoostCaseTimer += m_TimeManager.Seconds;
						Prefs.LuckyWheelTimer += m_TimeManager.Seconds;
						// Once the accumulated seconds reach the target, one boost case is granted
						// and the timer restarts at 0. Any surplus is dropped. For example, a
						// target of 600, a stored 590 and a 30-second round give one case and a
						// timer of 0.
						if (Prefs.BoostCaseTimer >= BoostCaseManager.BoostCaseTimerTarget) {
									Prefs.BoostCaseCount++;
									Prefs.BoostCaseTimer = 0;
						}

						Network.SyncAnims ();
			}

			public void KolaylastirKontrol () {
						int puan = PlayerPrefs.GetInt ("toplam_puan");

						Debug.LogWarning ("toplam_puan: " + puan);

						// Players whose lifetime total score is below the threshold get the easier
						// jump-force multiplier. Everyone else gets 1.
						if (puan < GameState.JumpForceKolaylastirPuan) {
									Debug.LogWarning ("KolaylastirKontrol aktif");
									GameState.JumpForceCarpan = GameState.JumpForceKolaylastir;

									Debug.LogWarning ("GameState.JumpForceCarpan: " + GameState.JumpForceCarpan);
						} else {
									Debug.LogWarning ("KolaylastirKontrol pasif");
									GameState.JumpForceCarpan = 1f;

									Debug.LogWarning ("GameState.JumpForceCarpan: " + GameState.JumpForceCarpan);
						}
			}

			void CoinHesapla () {
						m_ScoreBoardManager.txtCoinTotal.text = string.Format ("{0}", InventoryHelpers.Coin);
						// This shows the coins earned since StartGame. For example, 100 at the
						// start and 130 now shows "+30 bp".
						m_ScoreBoardManager.txtCoin.text = string.Format ("+{0} bp", InventoryHelpers.Coin - coinstart);
			}

			public void Olay_CarpismaZiplamaKutusu (object gonderen, object veri) {
						print ("+++++ OnJumpforceCollisionEvent");
						m_playerAudio.FadeOut (0.15f);
			}

			public void Olay_LevelTamamlandi (object gonderen, object veri) {
						GameState.gameStarted = false;
						GameState.b_levelTamamlandi = true;

						m_playerRigidBody.isKinematic = true;
						m_TimeManager.StopTimer ();
						m_MobileSingleStickControlCanvas.enabled = false;
						m_playerAudio.DisableSound ();

						CoinHesapla ();
						ToplamPuanGuncelle ();
						GameManagerHelpers.ScoreRegister (m_ScoreManager.Score, m_TimeManager.Seconds);
						m_ScoreBoardManager.RefreshUI (m_ScoreManager.Score, m_TimeManager.Seconds);

						if (SocketStatsManager.i != null)
									SocketStatsManager.i.AnalyticsPlayerDustu (m_ScoreManager.Score, m_TimeManager.Seconds, GameState.LastPlane, "yes");

						Prefs.QuestDailyLevelComplete++;
						if (QuestManager.i != null)
									QuestManager.i.ReloadQuestData ();
			}

			public void Olay_CarpismaSkorKutusu (object gonderen, object veri) {
						// Score uses the player's speed truncated to an integer. gonderen must be
						// a ScoreCollision.
						float skor = m_playerController.Velocity.magnitude;

						float hesaplananSkor = (int)skor * (gonderen as ScoreCollision).SkorCarpani;

						float skorCarpanli = hesaplananSkor * SkorCarpan;
						// Example: a speed of 12.7 becomes 12. With SkorCarpani 2 this gives 24.
						// With SkorCarpan 1.5, skorCarpanli is 36.0 and hesaplananSkor is 36.
						// ActiveBoost 2 then adds 72 to the score.
						hesaplananSkor = (int)(hesaplananSkor * SkorCarpan);

						m_ScoreManager.Score += (int)(hesaplananSkor * GameState.ActiveBoost);

						// Coins use the untruncated value, which is a third of skorCarpanli with
						// ±5% noise. For example, 36 gives 11 or 12, which is then scaled by
						// BpCarpan and truncated.
						int coinDegeri = (int)(skorCarpanli / 3 * Random.Range (0.95f, 1.05f));
						coinDegeri = (int)(coinDegeri * BpCarpan);
						say_coin += coinDegeri;

						totalcoin = InventoryHelpers.Coin;

						totalcoin += coinDegeri;
						// The coins are added to the stored balance and read back, so totalcoin
						// matches the stored value.
						InventoryHelpers.Coin = totalcoin;

						totalcoin = InventoryHelpers.Coin;

						Debug.Log ("+++ skor: " + hesaplananSkor);

						// Every score hit checks for a rank change, which may open the 3D rank
						// panel during play.
						GameState.gameManagerSingle.NewRank3DGoster ();
			}

			void ToplamPuanGuncelle () {
						// Simdiki toplama yap - Aradaki fark
						int fark = m_ScoreManager.Score - LevelSonu.KaydedilenPuan;
						if (fark > 0) {
									// Databaseye save'le
									int toplam = PlayerPrefs.GetInt ("toplam_puan");
									toplam += fark;
									PlayerPrefs.SetInt ("toplam_puan", toplam);
									LevelSonu.KaydedilenPuan = m_ScoreManager.Score;
						}
			}

			#region GA

			// ************
			// * ANALYTICS
			// ************
			public void AnalyticsBolumdenCikildi () {
						Debug.LogWarning ("+ AnalyticsBolumdenCikildi");
						AnalyticsDurum d = durumGetirAnalytics ();
						Dictionary<string,object> eventData = new Dictionary<string,object> () { 
																																												{"mode", d.mode},
																																												{"map", d.map},
																																												{"seviye", d.seviye},
																																												{"control_type", Prefs.ControlType},

																																												{"say_dusme", say_dusme},
																																												{"say_sn", say_sn},
																																												{"say_coin", say_coin},
																																												{"toplam_oyun", toplam_oyun},
																																												{"toplam_sure", toplam_sure},
																																												{"rank_str", rank_str},
															};

						Analytics.CustomEvent ("level_exit", eventData);

						Debug.LogWarning ("- AnalyticsBolumdenCikildi");
			}

			void say_saniye () {
						say_sn++;
			}

			/// <summary>
			/// Defaults every field to "-". The map field becomes a name for Casual or Surf,
			/// "RANDOM" when random maps are on in those modes, or the selected map index for
			/// Parkour, Infinite and Speedrun.
			/// </summary>
			public AnalyticsDurum durumGetirAnalytics () {
						string mode = GameState.OyunMode.ToString ();
						string map = "-";
						string seviye = "-";
						string randomMap = "-";

						int bolumIdx;

						bolumIdx = GameState.mapIdx;

						if (GameState.OyunMode == OyunMode.Casual) {
									// mapIdx must be a valid index into the name array for the
									// current mode.
									map = haritaBilgiPrefab.Isımler [bolumIdx];
						}

						if (GameState.OyunMode == OyunMode.Surf) {
									map = haritaBilgiPrefab.IsımlerSurf [bolumIdx];
						}

						if (GameState.OyunMode == OyunMode.Casual) {
									seviye = GameState.OyunSeviye.ToString ();
						}

						if (GameState.OyunMode == OyunMode.Casual || GameState.OyunMode == OyunMode.Surf) {
									randomMap = GameState.randomMap.ToString ();
									if (GameState.randomMap) {
												map = "RANDOM";
									}
						}

						if (GameState.OyunMode == OyunMode.Parkour) {
									map = GameState.ParkourMap.ToString ();
						}
						if (GameState.OyunMode == OyunMode.Infinite) {
									map = GameState.InfiniteMap.ToString ();
						}
						if (GameState.OyunMode == OyunMode.Speedrun) {
									map = GameState.SpeedrunMap.ToString ();
						}

						return new AnalyticsDurum { mode = mode, map = map, seviye = seviye, randomMap = randomMap };
			}

			public struct AnalyticsDurum
			{
						public string mode;
						public string map;
						public string seviye;
						public string randomMap;
			}
			#endregion
			#endregion GameEvents
}
