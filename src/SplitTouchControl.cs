/*
 * Turns touches into per-frame gesture values, split by screen half. A touch that starts on the
 * left half acts as a drag stick: its offset from the start point is stored in pixels (dt), as a
 * fraction of the screen (dtScreen) and in inches (dtInch), and small vertical offsets are zeroed
 * by dead zones. Lifting a touch that began on the right half sets jump for that frame. Update
 * clears all of these outputs first, so they hold only the current frame's values, and the static
 * i gives other scripts the latest instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SplitTouchControl : MonoBehaviour
{
    public bool debug = false;
    public List<Text> dbg;
    public static SplitTouchControl i;

    [Header("Hesaplanan Degerler")]
    public float screenInch;
    public Vector2 dt;
    public Vector2 dtScreen;
    public Vector2 dtInch;
    public bool jump;
    /// <summary>
    /// Start position of each finger, keyed by fingerId. Moved, Stationary and Ended touches are
    /// skipped unless their finger's start was recorded.
    /// </summary>
    Dictionary<int, Vector2> spos = new Dictionary<int, Vector2>();
    /// <summary>
    /// Vertical dead zones in inches: a backward drag shorter than 0.4 and a forward drag shorter
    /// than 0.3 both report zero.
    /// </summary>
    float deadZoneBack = -0.4f;
    float deadZoneFw = 0.3f;

    void Start()
    {
        i = this;
        // Worked out once here, so the inch values use the resolution that was current at Start.
        screenInch = (float)getScreenInch();

        int n = 0;
        foreach (Text t in dbg)
        {
            t.text = "dbg" + n.ToString();
            n++;
        }
    }

    float lastdtx = 0;
    /// <summary>
    /// The direction picked by the current left-side drag: 0 means not yet decided, -1 back and 1
    /// forward. Once set it holds until a left-half touch begins or ends.
    /// </summary>
    public int directionStart = 0;
    void Update()
    {
        float ratio = (float)Screen.width / (float)Screen.height;
        float dpi = getDpi();

        if (debug)
        {
            dbg[0].text = Input.touchCount.ToString();
            dbg[1].text = Screen.width + " " + Screen.height;
            dbg[2].text = Screen.dpi.ToString();
            dbg[2].text = dpi.ToString() + "dpi " + getScreenInch() + "\"";
            dbg[3].text = ratio.ToString();
        }

        jump = false;
        dt = dtScreen = dtInch = Vector2.zero;
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);
                int id = t.fingerId;
                if (t.phase == TouchPhase.Began)
                {
                    spos[id] = t.position;
                    // Screen.width / 2 is integer division, so a 1081-pixel-wide screen splits at
                    // 540.
                    if (t.position.x <= Screen.width / 2)
                    {
                        directionStart = 0;
                    }

                    if (debug)
                        dbg[4].text = t.position.x + " " + t.position.y;
                }
                if (t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary)
                {
                    if (!spos.ContainsKey(id))
                        continue;

                    if (spos[id].x < Screen.width / 2)
                    {
                        // A direction change is logged only for horizontal moves over 2 pixels in
                        // a frame, and lastdtx keeps the last such move so the signs can be
                        // compared.
                        if (Math.Abs(t.deltaPosition.x) > 2f)
                        {
                            if ((t.deltaPosition.x * lastdtx) < 0)
                            {
                                Debug.LogWarning("yon degisti " + t.deltaPosition.x);
                            }
                            if (t.deltaPosition.x != 0)
                            {
                                lastdtx = t.deltaPosition.x;
                            }
                        }
                        // The offset is measured from where the touch started, not from the
                        // previous frame. On a screen 1080 pixels tall with a 6-inch diagonal, a
                        // 108-pixel upward drag is 0.1 of the height, or 0.6 inch, which is past
                        // the 0.3 forward zone.
                        dt = t.position - spos[id];
                        dtScreen.x = dt.x / Screen.width;
                        dtScreen.y = dt.y / Screen.height;
                        dtInch.x = dtScreen.x * screenInch;
                        dtInch.y = dtScreen.y * screenInch;

                        // directionStart changes only while it is 0, so the first dead zone
                        // crossed decides the direction for the rest of the drag.
                        if (dtInch.y < deadZoneBack && directionStart == 0)
                        {
                            directionStart = -1;
                        }

                        if (dtInch.y > deadZoneFw && directionStart == 0)
                        {
                            directionStart = 1;
                        }

                        // Inside the dead zones dtInch.y is set to 0. Outside them it keeps its
                        // full value and is not reduced by the width of the zone.
                        if (dtInch.y < 0 && dtInch.y > deadZoneBack)
                        {
                            dtInch.y = 0;
                        }
                        if (dtInch.y > 0 && dtInch.y < deadZoneFw)
                        {
                            dtInch.y = 0;
                        }
                    }



                }
                if (t.phase == TouchPhase.Ended)
                {
                    if (!spos.ContainsKey(id))
                        continue;

                    // A finger whose touch began on the right half sets jump when it lifts,
                    // wherever it ends up.
                    if (spos[id].x > Screen.width / 2)
                    {
                        jump = true;
                    }
                    else
                    {
                        directionStart = 0;
                    }
                }
            }
        }

        if (debug)
        {
            dbg[5].text = dt.x + " " + dt.y;
            dbg[6].text = dtScreen.x + " " + dtScreen.y;
            dbg[7].text = dtInch.x + " " + dtInch.y;
            dbg[8].text = "jump: " + jump;
        }
    }
    void OnDisable()
    {
        // Clearing the start positions drops any touch in progress, so after re-enabling it gives
        // no drag or jump until a new touch begins.
        spos = new Dictionary<int, Vector2>();
        dt = dtScreen = dtInch = Vector2.zero;
        jump = false;
    }

    float getDpi()
    {
        // In the editor a fixed 428 dpi is used. On devices, a Screen.dpi outside 25 to 1000,
        // which includes the 0 reported when it is unknown, falls back to 150.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return 428;
        }

        float dpi = Screen.dpi;
        if (dpi < 25 || dpi > 1000)
        {
            dpi = 150;
        }
        return dpi;
    }
    double getScreenInch()
    {
        // The diagonal in pixels divided by dpi. For example, 1920x1080 at 428 dpi is about 2203 /
        // 428, or roughly 5.15 inches.
        float w2 = Screen.width * Screen.width;
        float h2 = Screen.height * Screen.height;
        float wh2 = w2 + h2;

        double inch = wh2;
        inch = Math.Sqrt(inch);
        inch = inch / getDpi();

        return inch;
    }
}
