/*
 * Keeps the options menu's settings in PlayerPrefs and Unity quality settings, and repaints the
 * menu to match them. Button handlers change one setting and then call UIGuncelle, which recolours
 * every button from the stored values rather than from what was clicked. Quality changes go
 * through GrafikAyarla, which shows the loading screen and applies the level 0.1 s later in
 * grafikAyarlariniUygula. Awake registers the instance in GameState, and Start restores the saved
 * anti-aliasing and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsManager : MonoBehaviour {
	public GameObject PanelOptions;
	public GameObject PanelGraphcsButtons;
	public GameObject PanelAAButtons;
	public Color renkAktif;
	public Color renkPasif;
	public Color renkPasif2;
	public Image imgBtnShadow;
	public Text txtBtnShadow;
	public Text txtSensivity;
	public Slider sldSensivitySlider;

	public Image iControlBoth;
	public Image iControlJoystick;
	public Image iControlTap;
	public Image iControlSplit;
	public Image iControlStandart;
	public Image iControlAutowalk;

	public int offsetY = 160;
	public int offsetX = 125;

	/// <summary>
	/// Quality level name waiting for grafikAyarlariniUygula; GrafikAyarla sets it just before the
	/// delayed call.
	/// </summary>
	private string hedefgrafik = string.Empty;

	public Image i180Btn;
	public Text t180Btn;


	public Text txtNick;
	public Text txtNickPh;

	public void OnNickChanged(){
		Prefs.ServerNick = txtNick.text;
	}

	/// <summary>
	/// Stored inverted: 0 means shadows on and 1 means off, so a missing key, which reads as 0,
	/// counts as on.
	/// </summary>
	public bool Golge{
		get
		{
			return PlayerPrefs.GetInt("opt_golge") == 0;
		}

		set
		{
			int val = 1;
			if (value) val = 0;
			PlayerPrefs.SetInt("opt_golge", val);
		}

	}
	
	/// <summary>
	/// The setter applies the value to Unity at once and saves it; AyarlariOku restores it from
	/// opt_aa at start, where a missing key gives 0.
	/// </summary>
	public int AntiAliasing{
		get
		{
			return QualitySettings.antiAliasing;
		}
		
		set
		{
			QualitySettings.antiAliasing = value;
			PlayerPrefs.SetInt("opt_aa", value);
		}
	}

	public float Sensivity{
		get
		{
			return PlayerPrefs.GetFloat("opt_sens");
		}
		
		set
		{
			PlayerPrefs.SetFloat("opt_sens", value);
		}
	}

	/// <summary>
	/// An unsaved sensitivity reads as 0, so anything under 0.5 is replaced with 1 before other
	/// scripts use it.
	/// </summary>
	void Awake(){
		GameState.Options = this;
		if (Sensivity < 0.5f) {
			Sensivity = 1f;	
		}
	}

	// Use this for initialization
	void Start () {
		// The control reset runs before UIGuncelle so that the panel highlights the resulting
		// control type.
		Controls160Reset();
		AyarlariOku();


		if (txtNickPh != null) {
			txtNickPh.text = Prefs.ServerNick;	
		}

		if (Sensivity < 0.5f) {
			Sensivity = 1f;	
		}

		if (PanelOptions)
		{
			PanelOptions.SetActive(false);
			PanelOptions.transform.localPosition = Vector3.zero;
			UIGuncelle ();
		}
			
	}
	

	void AyarlariOku(){
		AntiAliasing = PlayerPrefs.GetInt("opt_aa");
	}

	public void UIGuncelle(){
		// Graphics buttons are matched by name: quality level "High" highlights the child named
		// "ButtonHigh", and anti-aliasing buttons are named by sample count, so 4 highlights "4".
		string hedef = "Button" + QualitySettings.names[QualitySettings.GetQualityLevel()];
		foreach(Transform c in PanelGraphcsButtons.transform)
		{
			var img = c.gameObject.GetComponent<Image>();
			if (hedef == c.name)
				img.color = renkAktif;
			else
				img.color = renkPasif;
		}

		foreach(Transform c in PanelAAButtons.transform)
		{
			var img = c.gameObject.GetComponent<Image>();
			if(c.name == AntiAliasing.ToString())
				img.color = renkAktif;
			else
				img.color = renkPasif;
		}

		if (Golge) {
			imgBtnShadow.color = renkAktif;
			txtBtnShadow.text = "Shadows On";
		} else {
			imgBtnShadow.color = renkPasif;
			txtBtnShadow.text = "Shadows Off";
		}

		txtSensivity.text = Sensivity.ToString("0.00");
		sldSensivitySlider.value = Sensivity;

		// All control buttons are reset to the inactive colour first, so only the one matching
		// Prefs.ControlType ends up highlighted.
		iControlBoth.color = renkPasif2;
		iControlJoystick.color = renkPasif2;
		iControlTap.color = renkPasif2;
		iControlSplit.color = renkPasif2;
		iControlStandart.color = renkPasif2;
		iControlAutowalk.color = renkPasif2;

		if (Prefs.ControlType == ControlTypes.Both) iControlBoth.color = renkAktif;
		if (Prefs.ControlType == ControlTypes.Joystick) iControlJoystick.color = renkAktif;
		if (Prefs.ControlType == ControlTypes.Tap) iControlTap.color = renkAktif;
		if (Prefs.ControlType == ControlTypes.Split) iControlSplit.color = renkAktif;
		if (Prefs.ControlType == ControlTypes.Standart) iControlStandart.color = renkAktif;
		if (Prefs.ControlType == ControlTypes.Autowalk) iControlAutowalk.color = renkAktif;

		i180Btn.color = renkPasif2;
		if (Prefs.btn180Enabled) i180Btn.color = renkAktif;
		t180Btn.text = (!Prefs.btn180Enabled) ? "Off" : "On";
	}

	public void GrafikAyarla(string grafik)
	{
		hedefgrafik = grafik;
		GameState.LoadingManager.Text = "Graphics settings changing, please wait.";
		GameState.LoadingManager.Goster();
		// The quality change runs 0.1 s later, invoked by name, so the loading message is up while
		// it applies.
		Invoke("grafikAyarlariniUygula", 0.1f);
	}

	void Controls160Reset (){
		// Runs once: after the flag is saved, later starts keep the player's chosen control type.
		if (!Prefs.controls160Reset) {
			Prefs.ControlType = ControlTypes.Standart;
			Prefs.controls160Reset = true;
		}
	}

	public void ControlTypeDegistir(int c){
		// c is cast straight to ControlTypes, so the button's int must match an enum value.
		Prefs.ControlType = (ControlTypes)c;
		UIGuncelle ();
	}
	
	public void OnBtn180Toggle(){
		Prefs.btn180Enabled = !Prefs.btn180Enabled;
		UIGuncelle();
	}



	void grafikAyarlariniUygula()
	{
		// If no level has the requested name, the current level stays.
		for (int i = 0; i < QualitySettings.names.Length; i++) {
			if (hedefgrafik == QualitySettings.names[i]) {
				QualitySettings.SetQualityLevel (i);
			}
		}

		// Levels 0 and 1 always get shadows switched off.
		if (QualitySettings.GetQualityLevel () < 2) {
			Golge = false;	
		}
		GameState.LoadingManager.Gizle();
		UIGuncelle();

	}

	public void On_OptionsPanelKapat()
	{
		PanelOptions.SetActive(false);
	}

	public void On_GolgeClicked(){
		Golge = !Golge;
		// At quality levels below 2 the toggle cannot turn shadows on, and a click leaves them
		// off.
		if (QualitySettings.GetQualityLevel () < 2) {
			Golge = false;	
		}
		UIGuncelle();
	}

	public void On_OptionsAADegistir(string aa)
	{
		// aa must be a whole-number string such as "2"; int.Parse throws otherwise.
		AntiAliasing = int.Parse(aa);
		UIGuncelle();
	}

	public void On_SensivitySlider(){
		Sensivity = sldSensivitySlider.value;
		// Only the label is updated here, because UIGuncelle would also write the slider's value
		// back while the slider is reporting a change.
		txtSensivity.text = Sensivity.ToString ("F2");
	}

	public void On_SensivityResetClicked(){
		Sensivity = 1f;
		UIGuncelle();
	}
}
