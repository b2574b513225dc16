/*
 * Shows the on-screen controls that match Prefs.ControlType. For the split, autowalk and standard
 * types, it also moves the left wheel graphic by the current split input. Reload hides everything
 * through DisableAll, turns on the widgets for the chosen type, and then sets the 180 button from
 * Prefs.btn180Enabled, resetting the canvas before and after. Start records the wheel's resting
 * position before calling Reload. Update then offsets the wheel from that position each frame,
 * using the public split_inputx and split_inputy values.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlTypesManager : MonoBehaviour {

    public GameObject joystick_leftWheel;
    public GameObject joystick_jump;
    public GameObject joystick_jump_pnl;
    public GameObject joystick_180;

    public Canvas controlCanvas;

    public GameObject tap_left;
    public GameObject tap_right;
    public GameObject tap_leftHalf;
    public GameObject tap_rightHalf;

    public GameObject split_jump;
    public GameObject split_leftWheel;
    public float split_inputx;
    public float split_inputy;

    Vector3 split_joystart;
    /// <summary>
    /// This scales the input, so an input of 1 moves the wheel 40 units from its start.
    /// </summary>
    private float split_joyaralik = 40;

    Vector3 _btn180pos;

    public static ControlTypesManager i;
    // Use this for initialization
    void Start () {

        // This has to be taken before any Update moves the wheel, because every offset is measured
        // from it.
        split_joystart = split_leftWheel.transform.position;
        Debug.LogWarning("split_joystart: " + split_joystart.x + " " + split_joystart.y);
        Reload();

        i = this;

    }

    /// <summary>
    /// Reload calls this both before and after changing widgets, so the canvas is re-enabled with
    /// its GameObject forced active.
    /// </summary>
    public void ResetControlCanvas()
    {
        controlCanvas.enabled = false;
        controlCanvas.gameObject.SetActive(true);
        controlCanvas.enabled = true;
    }

    // Update is called once per frame
    void Update () {

        if (Prefs.ControlType == ControlTypes.Split || Prefs.ControlType == ControlTypes.Autowalk|| Prefs.ControlType == ControlTypes.Standart)
        {
            Vector3 spform = split_joystart;
            // For example, input x 0.5 places the wheel 20 units right of split_joystart. Autowalk
            // ignores y, so there the wheel moves only sideways.
            float spalix = split_inputx * split_joyaralik;
            float spaliy = split_inputy * split_joyaralik;
            spform.x += spalix;

            if(Prefs.ControlType != ControlTypes.Autowalk)
            {
                spform.y += spaliy;
            }
      
            split_leftWheel.transform.position = spform;
        }
    }

    public void Reload()
    {
        DisableAll();
        ResetControlCanvas();

        if(Prefs.ControlType == ControlTypes.Both)
        {
            joystick_leftWheel.SetActive(true);
            joystick_jump.SetActive(true);
            joystick_180.SetActive(true);

            tap_leftHalf.SetActive(true);
            tap_rightHalf.SetActive(true);
        }

        if (Prefs.ControlType == ControlTypes.Joystick)
        {
            joystick_leftWheel.SetActive(true);
            joystick_jump.SetActive(true);
            joystick_180.SetActive(true);
        }

        if (Prefs.ControlType == ControlTypes.Tap)
        {
            tap_left.SetActive(true);
            tap_right.SetActive(true);
        }

        // These three types share the split touch area and wheel. The jump comes from
        // joystick_jump and its panel, while split_jump stays off.
        if (Prefs.ControlType == ControlTypes.Split || Prefs.ControlType == ControlTypes.Autowalk|| Prefs.ControlType == ControlTypes.Standart)
        {
            SplitTouchControl.i.gameObject.SetActive(true);
            split_leftWheel.SetActive(true);

            joystick_jump.SetActive(true);
            joystick_jump_pnl.SetActive(true);
        }

        // This runs after the type blocks, so it overrides them. Tap never shows the 180 button,
        // and every other type, including Both and Joystick, shows it only when Prefs enables it.
        if(Prefs.btn180Enabled == false || Prefs.ControlType == ControlTypes.Tap)
        {
            joystick_180.SetActive(false);
        }
        else
        {
            joystick_180.SetActive(true);
        }

    
        ResetControlCanvas();

    }

    public void DisableAll()
    {
        joystick_leftWheel.SetActive(false);
        joystick_jump.SetActive(false);
        joystick_jump_pnl.SetActive(false);
        joystick_180.SetActive(false);

        tap_left.SetActive(false);
        tap_right.SetActive(false);
        tap_leftHalf.SetActive(false);
        tap_rightHalf.SetActive(false);

        split_leftWheel.SetActive(false);
        split_jump.SetActive(false);

        // ButonManager's tap state is reset only if an instance exists. SplitTouchControl.i is
        // used without that check, so it must already be set.
        if (ButonManager.i != null)
            ButonManager.i.ResetTapController();

        SplitTouchControl.i.gameObject.SetActive(false);
        
    }

    /// <summary>
    /// Turns on only the joystick widgets, ignoring the control type and the 180 preference.
    /// </summary>
    public void ShowAll()
    {
        joystick_leftWheel.SetActive(true);
        joystick_jump.SetActive(true);
        joystick_180.SetActive(true);
    }
}
