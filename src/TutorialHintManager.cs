/*
 * Steps through a sequence of in-game hint panels. Start centres and hides every hint, then shows
 * the first. While hintShown is false it also freezes the player's rigidbody and moves to the next
 * hint every 3 seconds, using the same method that handles clicks. After the last hint it hides
 * the panels, adds one to the viewing count in Prefs, unfreezes the player, reloads the controls
 * and stops the repeat.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialHintManager : MonoBehaviour
{
    public static bool hintShown = false;

    public GameObject pnlTutorialHint;
    public GameObject txt_cont1;
    public GameObject txt_cont2;
    public bool waited;
    public List<GameObject> goIngameHints;
    public GameObject pnlIngameHints;
    int idx = 0;

    void Awake()
    {
        if (Prefs.InGameHintsDisabled || Prefs.InGameHintsSayac >= 3)
        {
            hintShown = true;
        }
        hintShown = true;
    }
    void Start()
    {
        pnlTutorialHint.transform.localPosition = Vector3.zero;
        ControlTypesManager.i.ResetControlCanvas();
        ControlTypesManager.i.ShowAll();
        ControlTypesManager.i.ResetControlCanvas();
        foreach (GameObject g in goIngameHints)
        {
            g.transform.localPosition = Vector3.zero;
            g.SetActive(false);
        }
        // goIngameHints must hold at least one entry, or this index throws.
        goIngameHints[0].SetActive(true);
        if (!hintShown)
        {
            GameState.playerRigidBody.m_RigidBody.isKinematic = true;
            InvokeRepeating("OnTutorialHintPanelClicked", 3f, 3f);
        }
        else
        {
            pnlTutorialHint.SetActive(false);
        }
    }

    void showCont()
    {
        txt_cont1.SetActive(true);
        txt_cont2.SetActive(true);
        waited = true;
    }

    public void OnTutorialHintPanelClicked()
    {
        // idx moves forward until the last hint. With 4 hints, calls 1 to 3 show hints 1, 2 and 3,
        // and the fourth call finishes the sequence.
        if (idx < goIngameHints.Count - 1)
        {
            goIngameHints[idx].SetActive(false);
            goIngameHints[idx + 1].SetActive(true);
            idx++;
        }
        else
        {
            hintShown = true;
            pnlTutorialHint.SetActive(false);

            Prefs.InGameHintsSayac += 1;
            GameState.playerRigidBody.m_RigidBody.isKinematic = false;
            pnlIngameHints.SetActive(false);
            ControlTypesManager.i.Reload();
            CancelInvoke();
        }
    }
}
