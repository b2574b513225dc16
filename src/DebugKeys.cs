/*
 * Polls the keyboard each frame for developer shortcuts: R wipes every saved PlayerPrefs key, 1
 * and 2 force GameState.SubferInstalled on or off, and 3 logs its current value.
 */
using UnityEngine;

public class DebugKeys : MonoBehaviour
{

    void Update()
    {
        if (Input.GetKeyDown("r"))
        {
            Debug.LogWarning("player prefs deleteall");
            PlayerPrefs.DeleteAll();
        }
        if (Input.GetKeyDown("1"))
        {
            Debug.LogWarning("GameState.SubferInstalled true");
            GameState.SubferInstalled = true;
            // The inventory is rebuilt and the main menu giveaway refreshed right after the flag
            // changes, so both show the new value; key 2 repeats the same pair.
            InventoryHelpers.InventoryDuzenle();
            GameState.mainMenuManager.RefreshGiveaway();
        }
        if (Input.GetKeyDown("2"))
        {
            Debug.LogWarning("GameState.SubferInstalled = false");
            GameState.SubferInstalled = false;
            InventoryHelpers.InventoryDuzenle();
            GameState.mainMenuManager.RefreshGiveaway();
        }
        if (Input.GetKeyDown("3"))
        {
            Debug.LogWarning("GameState.SubferInstalled = " + GameState.SubferInstalled);
        }
    }
}
