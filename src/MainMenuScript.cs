/*
 * Runs the game's main menu as a single Unity component. Start wires it into the shared GameState,
 * resets saved settings when their version is too old, and reads the toggles and stats from
 * PlayerPrefs. It then builds the Casual and Surf map lists from HaritaBilgi and sets up the
 * giveaway offer. Each mode or map button writes the chosen mode, map and random flag into
 * GameState, then schedules loadGame. loadGame checks how full the target server is and then loads
 * the "game2" scene. Panels are switched through PanelleriGizle, and the coin label is refreshed
 * once a second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.Purchasing;

public class MainMenuScript : MonoBehaviour {

	public GameObject mainmenuContainer;
	
	/// <summary>
	/// Music and sound-effect toggles; they are saved to PlayerPrefs as the strings "True"/"False"
	/// by butonlariGuncelleKaydet.
	/// </summary>
	private bool b_music;
	private bool b_fx;
	/// <summary>
	/// Mirrors Prefs.InGameHintsDisabled, so true means hints are off, the reverse sense of the
	/// music and fx flags.
	/// </summary>
	private bool b_hints;
	
	private Image m_music;
	private Image m_fx;
	private Image m_hints;
	private Text t_hints;
	
	private GameObject m_statsPanel;
	public GameObject m_ranksPanel;
	public Text txtCoin;
	
	private Text txtScoreTime;
	private Text txtAvgScore;
	private Text txtGames;
	private Text txtPlayTime;
	private Text txtTotalScore;

	private string rank;
	private string rank_str;
	private int rank_id;
	private Text m_txtRank;
	private RankResimGosterici m_imgRank;
	
	/// <summary>
	/// Settings version that versionKontrol writes back after wiping old PlayerPrefs; Start sets it
	/// to 110.
	/// </summary>
	private int version;
	
	public GameObject PanelStats;


	public GameObject pnlCasualMaps;
	public GameObject pnlKutular;
	public GameObject pnlQuests;
	public GameObject pnlCasualMapsContent;
	public GameObject pnlCasualMapsScroll;
	public GameObject pnlCasualMapItem;
	public GameObject pnlSurfMaps;
	public GameObject pnlSurfMapsContent;
	public GameObject pnlSurfMapsScroll;
	public GameObject pnlSurfMapItem;
	public GameObject pnlMods;
	public GameObject pnlLoading;
	public Text txtVersion;

	public HaritaBilgi haritaBilgi;

	public GameObject PanelFbFriendScores;
	public GameObject PanelFbFriendScore;

	public GameObject glowMods;

	public EventSystem eventSystem;

	public GameObject pnlParkourMaps;
	public GameObject pnlDeathRunMaps;
	public GameObject pnlInfiniteMaps;
	public GameObject pnlIAP;
	public GameObject pnlSpeedrunMaps;
	public GameObject pnlGivewayBonus;
	public GameObject pnlGivewayItem;
	public GameObject pnlGivewayItemMarket;
	public GameObject pnlQuit;
	public GameObject pnlBuyCoinPopup;
	public GameObject pnlIAPInfo;
	public GameObject pnlBoosterPencere;
	public GameObject pnlBuyComplete;
	public Text txtpnlBuyCompleteDesc;
	public GameObject btnGiveaways;

	public GameObject pnlPrivacy;

	public GameObject go_GDPRPanel;
    public GameObject go_PersonalizedAccepted;
    public GameObject go_RandomAccepted;
	public float ButonAktifAlpha = 0.5f;
	public float ButonPasifAlpha = 0.25f;

	public GameObject btnFeedback;

	/// <summary>
	/// StartMenu is delayed by one frame's deltaTime rather than run at once; the coin label is
	/// filled immediately so it never shows stale text while waiting.
	/// </summary>
	void OnEnable(){
		Invoke ("StartMenu", Time.deltaTime);
		StartCoroutine("loadMenuMusic");
		coinGuncelle ();
	}

	/// <summary>
	/// Resets the menu to its base state: hides the loading overlay, refreshes the menu music,
	/// hides all listed panels, then shows only the mode panel and its glow.
	/// </summary>
	private void StartMenu(){

		if (GameState.LoadingManager != null) {
			GameState.LoadingManager.Gizle ();
		}

		if (GameState.mainMenuMusic) {
			GameState.mainMenuMusic.Yenile ();
		}

		PanelleriGizle ();
		pnlMods.SetActive(true);
		pnlLoading.SetActive(false);
		glowMods.SetActive(true);		
	}

	/// <summary>
	/// Dims every button under the first grandchild of pnlMods to a quarter alpha when karart is
	/// true, and restores full opacity otherwise.
	/// </summary>
	private void panelModsRenklerAyarla(bool karart){
		Transform content = pnlMods.transform.GetChild(0).GetChild(0);
		foreach (Transform item in content) {
			GameObject btn = item.gameObject;
			if (karart) {
				btn.GetComponent<Image>().color = new Color(1, 1, 1, 0.25f);	
			}
			else {				
  				btn.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
			}
		}
	}

	IEnumerator loadMenuMusic(){
		// Loads the music prefab only when no main menu music object exists yet, so re-entering
		// the menu does not stack a second player.
		if (!GameState.mainMenuMusic) {
			ResourceRequest request = Resources.LoadAsync ("mainmenumusic");
			yield return request;
			GameObject go = request.asset as GameObject;
			Instantiate (go);
		}
	}

	void Start(){
		i = this;
		goInfo.SetActive (false);
		FindObjectOfType<AudioManager> ().soundMusic ("menusong");

		GameState.mainMenuManager = this;
		GameState.haritaBilgi = haritaBilgi;

		// Sensitivity below 0.5 is replaced with 1; for example, a stored 0.2 becomes 1, while 0.5
		// and above are kept.
		if (GameState.Options.Sensivity < 0.5f) {
			GameState.Options.Sensivity = 1;
		}

		txtVersion.text = Application.version;

		Kullanici.KayitKontrol ();

		Invoke ("FBScenePanelAyarla", 0.1f);

		version = 110;
		// Must run before any PlayerPrefs reads below, because it may wipe every key; the toggles
		// and stats are then read from the cleared store.
		versionKontrol ();
		m_music = GameObject.Find ("music").GetComponent<Image>(); 
		m_fx = GameObject.Find ("fx").GetComponent<Image>(); 
		m_hints = GameObject.Find ("btn_hints").GetComponent<Image>();
		t_hints = GameObject.Find ("txt_hints").GetComponent<Text>();
		m_statsPanel = GameObject.Find ("PanelStats");
		m_imgRank = GameObject.Find ("imgRank").GetComponent<RankResimGosterici>(); 
		m_txtRank = GameObject.Find ("txtRank").GetComponent<Text>(); 
		
		// Only the exact text "False" turns a toggle off, so a key that was never saved reads as
		// on.
		b_music 	= PlayerPrefs.GetString ("b_music") != "False";
		b_fx 		= PlayerPrefs.GetString ("b_fx") != "False";
		b_hints 	= Prefs.InGameHintsDisabled;

		m_ranksPanel.SetActive (false);

		// Applies the loaded flags to the button colours and immediately writes them back to
		// PlayerPrefs.
		butonlariGuncelleKaydet ();
		
		txtAvgScore = GameObject.Find ("txtAvgScore").GetComponent <Text>();
		txtScoreTime = GameObject.Find ("txtScoreTime").GetComponent <Text>();
		txtGames = GameObject.Find ("txtGames").GetComponent <Text>();
		txtPlayTime = GameObject.Find ("txtPlayTime").GetComponent <Text>();
		
		txtTotalScore = GameObject.Find ("txtTotalScore").GetComponent <Text>();

		StatYukle ();

		// The rank name is turned into an index, which selects the rank image; the stats panel is
		// found while still active and only then hidden.
		rank = GameManagerHelpers.RankBelirle ();
		rank_id = GameManagerHelpers.RankIndexBul(rank);
		m_statsPanel.SetActive(false);
		
		m_txtRank.text = rank;
		
		m_imgRank.RankResmiDegistir (rank_id);
 
		// Moves each panel to its parent's origin. The info, privacy and GDPR-accept panels, plus
		// the purchase-complete panel, also start hidden.
		PanelStats.transform.localPosition =  Vector3.zero;
		pnlKutular.transform.localPosition =  Vector3.zero;
		pnlQuests.transform.localPosition =  Vector3.zero;
		pnlParkourMaps.transform.localPosition = Vector3.zero;
		pnlDeathRunMaps.transform.localPosition =  Vector3.zero;
		pnlInfiniteMaps.transform.localPosition = Vector3.zero;
		pnlIAP.transform.localPosition = Vector3.zero;
		pnlSpeedrunMaps.transform.localPosition = Vector3.zero;
		pnlGivewayBonus.transform.localPosition = Vector3.zero;
		pnlQuit.transform.localPosition = Vector3.zero;
		pnlBuyCoinPopup.transform.localPosition = Vector3.zero;
		pnlIAPInfo.transform.localPosition = Vector3.zero; pnlIAPInfo.SetActive (false);
		pnlBoosterPencere.transform.localPosition = Vector3.zero;
		pnlBuyComplete.transform.localPosition = Vector3.zero;
		pnlPrivacy.transform.localPosition = Vector3.zero; pnlPrivacy.SetActive (false);
		go_GDPRPanel.transform.localPosition = Vector3.zero;
		go_PersonalizedAccepted.transform.localPosition = Vector3.zero;
		go_RandomAccepted.transform.localPosition = Vector3.zero;
        go_PersonalizedAccepted.SetActive(false);
        go_RandomAccepted.SetActive(false);
		pnlBuyComplete.SetActive (false);
		coinGuncelle ();
		// Refreshes the coin text every second, starting one second from now, so balance changes
		// made elsewhere show up without events.
		InvokeRepeating ("coinGuncelle", 1, 1);
		panelCasualMapsDuzenle();
		panelSurfMapDuzenle();
		if (SystemInfo.operatingSystem.Contains ("Android")) {
			GameState.IsAndroid = true;
		}
		DebugPanel.Log ("SystemInfo.operatingSystem: ", "vars", SystemInfo.operatingSystem);
		DebugPanel.Log ("GameState.IsAndroid: ", "vars", GameState.IsAndroid);

		// Called once now and again by the coroutine once WebOfferWall reports ready, because the
		// offer may not be loaded yet at startup.
		RefreshGiveaway ();
		StartCoroutine (GiveawayOfferWebBekle ());
		ChartboostCacheAyarla ();
		btnFeedback.SetActive (false);
		if (GameState.IsAndroid) {
			btnFeedback.SetActive (true);
		}
	}

	public static MainMenuScript i;

	public Text txtInfo;
	public GameObject goInfo;

	private bool loadKutuCouritineStarted = false;

	void Update () {

		// Escape acts as "back": from any other panel it returns to the mode panel; on the mode
		// panel it toggles the quit prompt.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (!pnlMods.activeSelf) {
				PanelleriGizle ();
				pnlMods.SetActive (true);
				glowMods.SetActive (true);
			} else {
				pnlQuit.SetActive (!pnlQuit.activeSelf);
			}
		}
	}

	private void ChartboostCacheAyarla ()
	{
	}

	/// <summary>
	/// Builds the Surf map list in a rotated order: indices from the last one down to 10, then 0 to
	/// 9. For example, with 13 names the order is 12, 11, 10, 0, 1, …, 9. Maps without a picture
	/// are skipped.
	/// </summary>
	private void panelSurfMapDuzenle ()
	{
		List<int> listBackFront = new List<int>();
		for (int j = haritaBilgi.IsımlerSurf.Length - 1; j >= 10; j--) {
			listBackFront.Add(j);
		}
		for (int j = 0; j < 10; j++) {
			listBackFront.Add(j);
		}

		foreach (int j in listBackFront) {
			if (haritaBilgi.ResimlerSurf[j] != null) {
				GameObject oMapItem = Instantiate (pnlSurfMapItem);
				MapItemSurf mapItem = oMapItem.GetComponent<MapItemSurf> ();

				// The online-count label starts out showing the server map name for this map at
				// Easy difficulty; ServerMapIsim is cleared so the count component starts unset.
				PnlOnlineSay pnlOnlineSay = oMapItem.GetComponentInChildren < PnlOnlineSay> ();
				string serverMapIsim = GameState.GetServerMapIsim (OyunMode.Surf.ToString (), string.Empty, j, OyunSeviye.Easy);
				pnlOnlineSay.ServerMapIsimKontrol = serverMapIsim;
				pnlOnlineSay.txt_onlinesay.text = serverMapIsim;
				pnlOnlineSay.ServerMapIsim = string.Empty;

				mapItem.Isim.text = haritaBilgi.IsımlerSurf[j];
				mapItem.Resim.sprite = haritaBilgi.ResimlerSurf[j];
				mapItem.MapIdx = j;

				oMapItem.transform.SetParent (pnlSurfMapsContent.transform, false);
			}
		} 

		// A normalized position of (0,1) scrolls the list to its top.
		pnlSurfMapsScroll.GetComponent<ScrollRect>().normalizedPosition=new Vector2(0,1);;
	}

	private void PanelMapScrollUp(){
		pnlSurfMaps.transform.localPosition = Vector3.zero;
		pnlSurfMapsScroll.GetComponent<ScrollRect> ().normalizedPosition = new Vector2 (0, 1); ;
	}

	/// <summary>
	/// Builds the Casual map list twice, first for Easy and then for Normal. Each map with a
	/// picture gets one item per difficulty, so 5 pictured maps yield 10 items, all Easy ones
	/// first. Each item shows only the button for its own difficulty.
	/// </summary>
	private void panelCasualMapsDuzenle ()
	{
		pnlCasualMaps.transform.localPosition = Vector3.zero;
		
		List<OyunSeviye> oyunSeviyeler = new List<OyunSeviye> () { OyunSeviye.Easy, OyunSeviye.Normal };
		foreach (var seviye in oyunSeviyeler) {
			for (int j = 0; j < haritaBilgi.Isımler.Length; j++) {
				if (haritaBilgi.Resimler [j] != null) {
					GameObject oMapItem = Instantiate (pnlCasualMapItem);
					MapItem mapItem = oMapItem.GetComponent<MapItem> ();

					PnlOnlineSay pnlOnlineSay = oMapItem.GetComponentInChildren < PnlOnlineSay> ();
					string serverMapIsim = GameState.GetServerMapIsim (OyunMode.Casual.ToString (), string.Empty, j, seviye);
					pnlOnlineSay.ServerMapIsimKontrol = serverMapIsim;
					pnlOnlineSay.txt_onlinesay.text = serverMapIsim;
					pnlOnlineSay.ServerMapIsim = string.Empty;

					mapItem.seviye = seviye;
					mapItem.Isim.text = haritaBilgi.Isımler [j];
					mapItem.Resim.sprite = haritaBilgi.Resimler [j];
					mapItem.MapIdx = j;

					if (seviye == OyunSeviye.Easy) {
						mapItem.btnEasy.SetActive (true);
					}
					if (seviye == OyunSeviye.Normal) {
						mapItem.btnPro.SetActive (true);
					}

					oMapItem.transform.SetParent (pnlCasualMapsContent.transform, false);
				}
			}
		}

		pnlCasualMapsScroll.GetComponent<ScrollRect>().normalizedPosition=new Vector2(0,1);
		// The panel is built while active and hidden afterwards; OnCasualClicked shows it again.
		pnlCasualMaps.SetActive(false);
	}	

	private void coinGuncelle () {
		txtCoin.text = InventoryHelpers.Coin.ToString();
	}

	private void versionKontrol()
	{
		// A missing key reads as 0, so a fresh install also takes the wipe branch and gets the
		// current version stored.
		int playerPrefsVersion = PlayerPrefs.GetInt("version");

		if (playerPrefsVersion < 100)
		{
			Debug.Log("version kurtarmadi, veriler silinyor");
			// Deletes every saved key, including coins-related prefs, stats and toggles, before
			// stamping the version; stored values at 100 or above are kept and not rewritten.
			PlayerPrefs.DeleteAll();		
			PlayerPrefs.SetInt("version", this.version);
		}
		else
		{
			Debug.Log("version tutuyor silmeden devam");
		}
	}

	/// <summary>
	/// Reads the three running totals and derives the averages. The divisors are clamped to at
	/// least 1, so zero games or seconds never divide by zero. For example, 500 points over 0 games
	/// shows 500.00, and 500 points over 250 seconds shows 2.00.
	/// </summary>
	private void StatYukle () {

		float toplam_puan = PlayerPrefs.GetInt ("toplam_puan");
		float toplam_oyun 	= PlayerPrefs.GetInt ("toplam_oyun");
		int toplam_sure 	= PlayerPrefs.GetInt ("toplam_sure");

		float oyun_basina_puan = toplam_puan / Math.Max (toplam_oyun, 1f);
		float saniye_basina_puan = toplam_puan / Math.Max (toplam_sure, 1);

		txtTotalScore.text = toplam_puan.ToString ();
		txtGames.text = toplam_oyun.ToString () ;
		txtPlayTime.text = GameManagerHelpers.FormatSeconds(toplam_sure);
		txtAvgScore.text = oyun_basina_puan.ToString ("0.00");
		txtScoreTime.text = saniye_basina_puan.ToString ("0.00");

	}

	/// <summary>
	/// Colours the music and fx buttons by alpha: ButonAktifAlpha when on, ButonPasifAlpha when
	/// off. The hints button turns green "On" when hints are enabled and grey "Off" when disabled.
	/// Every state is then persisted.
	/// </summary>
	private void butonlariGuncelleKaydet () {

		Color cAktif 		= new Color (1, 1, 1, ButonAktifAlpha);
		Color cPasif 		= new Color (1, 1, 1, ButonPasifAlpha);

		m_music.color 	= b_music ? cAktif : cPasif;
		m_fx.color 	 	= b_fx 	  ? cAktif	: cPasif;
		if(!b_hints){
			m_hints.color = new Color (48f/255f, 187f/255f, 49f/255f, 1);
			t_hints.text = "On";
		}else{
			m_hints.color = new Color (100f/255f, 100f/255f, 100f/255f, 1);
			t_hints.text = "Off";
		}
		
		PlayerPrefs.SetString ("b_music", b_music.ToString ());
		PlayerPrefs.SetString ("b_fx", b_fx.ToString ());
		// Writes the hints pref only when it differs, so an unchanged value is not saved again.
		if(b_hints != Prefs.InGameHintsDisabled)
			Prefs.InGameHintsDisabled = b_hints;
	
	}

	public void OnSurfModeClicked()
	{
		GameState.OyunMode = OyunMode.Surf;
		GameState.randomMap = false;
		// Every launch path defers loadGame by deltaTime, so the GameState assignments above are
		// complete before the scene check runs.
		Invoke("loadGame", Time.deltaTime);
	}

	public void OnInfiniteModeClicked()
	{
		GameState.OyunMode = OyunMode.Infinite;
		GameState.InfiniteMap = InfiniteMap.Columns;
		GameState.randomMap = false;
		Invoke("loadGame", Time.deltaTime);
	}

	public void OnInfiniteMapClicked (string map)
	{
		GameState.OyunMode = OyunMode.Infinite;
		// Enum.Parse throws on a name not in InfiniteMap, and in that case loadGame is never
		// scheduled; the string passed from the button must match a member exactly.
		GameState.InfiniteMap = (InfiniteMap)System.Enum.Parse(typeof(InfiniteMap), map);
		GameState.randomMap = false;
		Invoke("loadGame", Time.deltaTime);
	}

	public void OnSpeedrunMapClicked(string map)
	{
		GameState.OyunMode = OyunMode.Speedrun;
		GameState.SpeedrunMap = (SpeedrunMap)System.Enum.Parse(typeof(SpeedrunMap), map);
		GameState.randomMap = false;
		Invoke("loadGame", Time.deltaTime);
	}

	public void OnVersionNumberClicked()
	{
		TouchDebug.DebugActive = true;
		DebugHook.DebugActive = true;

		// Toggling the object off and on forces its disable/enable handlers to run again with
		// DebugActive now set.
		DebugHook.i.gameObject.SetActive (false);
		DebugHook.i.gameObject.SetActive (true);
	}

	public void OnShareClicked()
	{

		Debug.Log ("shared");
	}

	public void OnShowcaseClicked()
	{
		GameState.OyunMode = OyunMode.Showcase;
		Invoke("loadGame", Time.deltaTime);
	}

	public void OnCompetitiveClicked(){
		PanelleriGizle ();
		GameState.OyunMode = OyunMode.Competitive;
		Invoke("loadGame", Time.deltaTime);
	}

	public void OnOperationSafeBounceClicked(){
		PanelleriGizle ();
		GameState.OyunMode = OyunMode.Parkour;
        GameState.ParkourMap = ParkourMap.Safebounce;
		Invoke("loadGame", Time.deltaTime);
	}

	public void OnIceWorldClicked(){
		PanelleriGizle ();
		GameState.OyunMode = OyunMode.Parkour;
        GameState.ParkourMap = ParkourMap.Iceworld;
		Invoke("loadGame", Time.deltaTime);
	}

	public void OnParkourModeClicked(string map)
	{
		GameState.OyunMode = OyunMode.Parkour;
		GameState.ParkourMap = (ParkourMap)System.Enum.Parse(typeof(ParkourMap), map);
		Invoke("loadGame", Time.deltaTime);
	}

	public void OnHighlineClicked()
	{
		PanelleriGizle ();
		GameState.OyunMode = OyunMode.Parkour;
		GameState.ParkourMap = ParkourMap.Highline;
		Invoke("loadGame", Time.deltaTime);
	}

	public void OnInfinityClicked()
	{
		PanelleriGizle ();
		GameState.OyunMode = OyunMode.Parkour;
		GameState.ParkourMap = ParkourMap.Infinity;
		Invoke("loadGame", Time.deltaTime);
	}

	public void OnCasualClicked()
	{
		PanelleriGizle ();
		pnlCasualMaps.SetActive (true);
	}

	public void OnSurfClicked()
	{
		PanelleriGizle ();
		pnlSurfMaps.SetActive (true);
		PanelMapScrollUp ();
	}

	public void OnBtnCasualClicked(object gonderen, object veri){		

		// The payload must be a boxed int; any other type makes the unboxing cast throw before
		// GameState is changed.
		int mapIdx = (int)veri;

		print ("OnBtnCasualClicked: " + mapIdx);

		GameState.randomMap = false;
		GameState.OyunMode = OyunMode.Casual;
		GameState.mapIdx = mapIdx;
		Invoke("loadGame", Time.deltaTime);	
	}

	public void MenuPopGoster(GameObject go)
	{
		print ("MenuPopGoster");
		// FindGameObjectsWithTag only finds active objects, so this hides whichever "menupop"
		// popups are currently open and then shows the requested one.
		GameObject[] goMenuPops = GameObject.FindGameObjectsWithTag("menupop");
		foreach (GameObject item in goMenuPops) {
			item.SetActive (false);		
		}
		go.SetActive (true);					
	}

	public void OnBtnCasualRandomClicked(int seviye){		

		print ("OnBtnCasualRandomClicked");
		
		GameState.randomMap = true;
		// The int comes straight from the UI and is cast to OyunSeviye unchecked; mapIdx -1
		// together with randomMap marks that the map is picked later.
		GameState.OyunSeviye = (OyunSeviye)seviye;
		GameState.OyunMode = OyunMode.Casual;
		GameState.mapIdx = -1;
		Invoke("loadGame", Time.deltaTime);	
	}   

	public void OnBtnSurfClicked(object gonderen, object veri){		

		int mapIdx = (int)veri;

		print ("OnBtnSurfClicked: " + mapIdx);

		GameState.randomMap = false;
		GameState.OyunMode = OyunMode.Surf;
		GameState.mapIdx = mapIdx;
		Invoke("loadGame", Time.deltaTime);	
	}

	public void OnBtnSurfRandomClicked(){		

		print ("OnBtnSurfRandomClicked");

		GameState.randomMap = true;
		GameState.OyunMode = OyunMode.Surf;
		GameState.mapIdx = -1;
		Invoke("loadGame", Time.deltaTime);	
	}

	/// <summary>
	/// Leaves GameState.OyunMode as it is, so the random map is picked within whichever mode was
	/// set last.
	/// </summary>
	public void OnBtnRandomModeClicked(){		

		print ("OnBtnRandomModeClicked");

		GameState.randomMap = true;
		GameState.mapIdx = -1;
		Invoke("loadGame", Time.deltaTime);	
	}

	/// <summary>
	/// Loads "game2" directly unless the online table shows the target map at or above maxplayer.
	/// In that case the direct load is skipped and InfoServer is asked for another server. Its
	/// callback loads the scene only if it returns at least one map info, pointing ServerURL at the
	/// first entry's ipport; otherwise it just reports that every server is full.
	/// </summary>
	void loadGame() {

		bool yukle = true;

		string map = GameState.ServerMapIsimGetir ();			

			Debug.Log ("map: " + map);

			// A map missing from the table, or a null table, counts as not full and loads
			// normally.
			if (NetworkMainMenu.i.dictMapOnline != null && NetworkMainMenu.i.dictMapOnline.ContainsKey(map)) {

				Debug.Log ("bulundu: " + map);

				if (NetworkMainMenu.i.dictMapOnline [map] >= GameState.maxplayer) {
					
					txtInfo.text = "server full looking for another server please wait";
					goInfo.SetActive (true);

					Debug.Log ("Server dolu " + GameState.maxplayer);

					yukle = false;
					
					InfoServer.MapInfoGetir (map, r => {
						if (r.mapinfos.Count > 0) {							
							Debug.Log ("InfoServer: " + r.mapinfos[0].server);
							Debug.Log ("InfoServer: " + r.mapinfos[0].ipport);
							Debug.Log ("InfoServer: " + r.mapinfos[0].user);
							txtInfo.text = "Connecting to " + r.mapinfos[0].server + " " + map;
							GameState.ServerURL = "ws://" + r.mapinfos[0].ipport + "/socket.io/?EIO=4&transport=websocket";
							yukle = true;
							SceneManager.LoadScene ("game2");
						}
						else {
							Debug.LogWarning ("Uygun Sunucu Bulunamadi");
							txtInfo.text = "All servers full for " + map;
							yukle = false;
						}
					});			

				}
			}

		if (yukle) {
			pnlLoading.SetActive (true);
			SceneManager.LoadScene ("game2");
		}
	}

	/// <summary>
	/// The message stays up until something hides it, unless hide is true; then infoKapat runs
	/// after sure seconds.
	/// </summary>
	public void InfoGoster(string info, float sure, bool hide = false)
	{
		Debug.Log ("InfoGoster Mainmenu");

		txtInfo.text = info;
		goInfo.SetActive (true);

		if (hide)
			Invoke ("infoKapat", sure);
	}
	private void infoKapat()
	{
		goInfo.SetActive (false);
	}

	/// <summary>
	/// Maps the box type string to a KutuCesidi. An unrecognised string, or "wheel", leaves the
	/// previous value in GameState. "wheel" opens its own scene and every other value opens "kutu".
	/// </summary>
	public void loadKutuScene(string kutuTipi)
	{		
		if (kutuTipi == "knife") {
			GameState.KutuCesidi = KutuCesidi.Knife;
		}

		if (kutuTipi == "glove") {
			GameState.KutuCesidi = KutuCesidi.Glove;
		}

		if (kutuTipi == "spinner") {
			GameState.KutuCesidi = KutuCesidi.Spinner;
		}

		if (kutuTipi == "booster") {
			GameState.KutuCesidi = KutuCesidi.Booster;
		}

		pnlLoading.SetActive (true);

		if (kutuTipi == "wheel") {
			SceneManager.LoadScene("wheel");
		}
		else {
			SceneManager.LoadScene("kutu");
		}
	}

	/// <summary>
	/// Requires GameState.LoadingManager to be set, since the overlay text and Goster are used
	/// before the scene loads.
	/// </summary>
	public void LoadScene (string scene) {
		GameState.LoadingManager.Text = "Loading, please wait.";
		GameState.LoadingManager.Goster ();
		SceneManager.LoadScene (scene);
	}

	public void OnExitClicked(){
		Application.Quit ();
		Debug.Log ("app quit");
	}

	public void OnFxClicked (){
		b_fx = !b_fx; butonlariGuncelleKaydet();
	}

	public void OnTutorialHintsClicked ()
	{
		b_hints = !b_hints; butonlariGuncelleKaydet();
	}

	public void OnMusicClicked()
	{
		// The flag is saved before Yenile runs, so the music object can read the new setting.
		b_music = !b_music; butonlariGuncelleKaydet();

		if (GameState.mainMenuMusic) {
			GameState.mainMenuMusic.Yenile ();
		}

	}

	public void OnStatsClicked()
	{		
		// Stats are reloaded on every click so the panel shows current totals even if it was
		// opened earlier.
		StatYukle ();

		if (m_statsPanel.activeSelf) {
			m_statsPanel.SetActive (false);
		} else {
			m_statsPanel.SetActive (true);
		}
	}

	public void OnRanksClicked()
	{
		Debug.Log ("close cliked.");

		if(m_ranksPanel.activeSelf){
			m_ranksPanel.SetActive (false);			
		} else {
			m_ranksPanel.SetActive (true);	
		}

	}

	public void OnStatsClose(){
		m_statsPanel.SetActive (false);
	}


	public void OnResetClicked(){
		Debug.LogWarning ("OnResetClicked");
		// Also removes the "version" key, so the next Start finds version 0 and wipes and
		// re-stamps the prefs again; StatYukle then shows all totals as zero.
		PlayerPrefs.DeleteAll ();	
		StatYukle ();
	}

	public void OnIAPHackClicked(){
		Debug.LogWarning ("OnIAPHackClicked");
		Prefs.RemoveAdsBuy = true;
	}

	public void ReklamGoster(){		
		GameState.ReklamInterstitial.ReklamiGoster ();
	}

	/// <summary>
	/// Every panel listed here is hidden by PanelleriGizle; null entries are skipped rather than
	/// failing the loop.
	/// </summary>
	public GameObject[] PanellerGizlenecek;
	public void PanelleriGizle(){
		Debug.Log ("PanelleriGizle");
		foreach (var item in PanellerGizlenecek) {
			if (item != null) {
				item.SetActive (false);
			}
		}
	}

	public Text txtOffer1;
	public Text txtOffer2;

	/// <summary>
	/// Polls once per frame until the offer wall is ready, then refreshes the giveaway UI a second
	/// time with the loaded offer.
	/// </summary>
	private IEnumerator GiveawayOfferWebBekle(){
		while (!WebOfferWall.ready) {
			yield return null;
		}

		RefreshGiveaway ();
	}

	/// <summary>
	/// The giveaway items and button are shown only when Subfer is not installed, an offer exists,
	/// and the app runs on Android or in the Windows or macOS editor; on every other platform they
	/// are hidden. The offer texts are filled whenever an offer exists, even when hidden.
	/// </summary>
	public void RefreshGiveaway(){
		Debug.LogWarning ("RefreshGiveaway");

		bool showGiveaway = !GameState.SubferInstalled;
		if (WebOfferWall.randomOffer == null)
			showGiveaway = false;

		Debug.LogWarning ("Application.platform: " + Application.platform);

		if (Application.platform == RuntimePlatform.Android || 
			Application.platform == RuntimePlatform.WindowsEditor || 
			Application.platform == RuntimePlatform.OSXEditor) {
			pnlGivewayItem.SetActive (showGiveaway);
			pnlGivewayItemMarket.SetActive (showGiveaway);
			btnGiveaways.SetActive (showGiveaway);
		}
		else {
			pnlGivewayItem.SetActive (false);
			pnlGivewayItemMarket.SetActive (false);
			btnGiveaways.SetActive (false);
		}

		if (WebOfferWall.randomOffer != null) {
			txtOffer1.text = "Install " + WebOfferWall.randomOffer.appname + " to Unlock";
			txtOffer2.text = "Install " + WebOfferWall.randomOffer.appname + " to Unlock";
		}
	}

	/// <summary>
	/// Opens the offer's full URL when it has one; otherwise it builds a store details link from
	/// android_package.
	/// </summary>
	public void OnInstallGivewayOfferClicked(){
		Debug.Log("OnInstallGivewayOfferClicked");
		string uri ;
		if (WebOfferWall.randomOffer.fullurl != null) {
			uri = WebOfferWall.randomOffer.fullurl;
		}
		else {
			uri = "market://details?id=" + WebOfferWall.randomOffer.android_package;
		}
		
		Application.OpenURL (uri);
		Debug.LogWarning("uri: " + uri);
	}
}

/// <summary>
/// Holds a single shared TranslateManager that other code sets and reads globally.
/// </summary>
public static class Managers
 {
     private static TranslateManager _translateManager;

     public static TranslateManager TranslateManager
     {
         // An unset manager is logged as an error but still returned as null, so callers must
         // handle null themselves.
         get
         {
             if (_translateManager == null)
             {
                 Debug.LogError("_translateManager null");
             }
             return _translateManager;
         }

         set { _translateManager = value; }
     }
 }
