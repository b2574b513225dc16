/*
 * Counts ticks toward a boost case and keeps the count and the timer in Prefs. Start grants one
 * case the first time only, then loads the saved values. Each BoostCaseUpdate call advances the
 * timer, and when the timer reaches BoostCaseTimerTarget it resets and adds a case. The progress
 * bar's x scale shows timer divided by target.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostCaseManager : MonoBehaviour
{

    public Text txtBoostCaseCount;

    public RectTransform GCasePgB;

    public static int BoostCaseTimerTarget = 1200;

    [Header("Debug")]
    [SerializeField] int timer;
    [SerializeField] int count;

    /// <summary>
    /// Start sets this to the most recently started instance.
    /// </summary>
    public static BoostCaseManager i;

    void Start()
    {
        i = this;

        if (!Prefs.BoostCaseGiven)
        {
            Prefs.BoostCaseCount = 1;
            Prefs.BoostCaseGiven = true;
        }

        timer = Prefs.BoostCaseTimer;
        count = Prefs.BoostCaseCount;

        BoostCaseGuiUpdate();
    }

    void BoostCaseGuiUpdate()
    {
        Debug.LogWarning("+++ BoostCaseGuiUpdate");
        if (txtBoostCaseCount != null && GCasePgB != null)
        {
            Debug.LogWarning("++++ BoostCaseGuiUpdate");

            Vector3 lScale = GCasePgB.localScale;

            // For example, timer 600 against target 1200 gives an x scale of 0.5.
            lScale.x = (float)timer / (float)BoostCaseTimerTarget;

            GCasePgB.localScale = lScale;
            txtBoostCaseCount.text = count + "x";
        }
        Debug.LogWarning("+++++ BoostCaseGuiUpdate");
    }

    public void BoostCaseUpdate()
    {
        timer++;

        // The timer is saved only on every tenth tick (10, 20, 30 and so on), not on each call.
        if (timer % 10 == 0)
        {
            Prefs.BoostCaseTimer = timer;
            Debug.LogWarning("timer kaydedildi: " + timer);
        }

        if (timer >= BoostCaseTimerTarget)
        {
            timer = 0;
            count++;
            Prefs.BoostCaseCount = count;
            Prefs.BoostCaseTimer = 0;
        }

        BoostCaseGuiUpdate();
    }
}
