/*
 * Puts typed static properties over PlayerPrefs keys. Bools are stored as 1 or 0 through GetBool
 * and SetBool, and each key has its own default for when it is absent. It also backs up and
 * restores a fixed set of keys. GetPrefJson packs the listed int, float and string keys, plus an
 * id, a progress flag and ad consent, into one JSON object. SaveDataRestore writes a server's copy
 * of that data back only when this device shows no progress, then refreshes whichever menu objects
 * exist. Each key must be in the list for its PlayerPrefs type, because each list is read and
 * written with that type's getter and setter.
 */
using UnityEngine;
using SocketIO;
using GleyMobileAds;

public static class Prefs
{
    // Keys written back by SaveDataRestore, by how PlayerPrefs keeps them.
    static readonly string[] intKeys = {
        "coin", "wheelcredit", "aktifbicak", "aktifeldiven", "aktifCape", "aktifPlayerEffect",
        "aktifbicakinvindex", "aktifeldiveninvindex", "aktifCapeSiraIdx", "aktifPlayerEffectSiraIdx",
        "toplam_puan", "toplam_oyun", "toplam_sure", "hiScore", "hiTime", "OperationTamamlandiSafeBounce",
        "RemoveAdsBuy", "BoostCaseCount", "BoostCaseTimer", "BoostCaseGiven", "ExtraCase",
        "LuckyWheelTimer", "FreeWheelSpended", "ControlType", "btn180Enabled", "HideGuiEnabled",
        "IsMinimapDisabled", "InGameHintsDisabled", "InGameHintsSayac", "opt_golge", "opt_aa"
    };
    static readonly string[] floatKeys = { "opt_sens", "Fov" };
    static readonly string[] stringKeys = { "ServerNick", "inventory", "kayittarihi", "b_music", "b_fx" };

    /// <summary>
    /// The stored int must be exactly 1 to read true. An absent key gives the default, so
    /// btn180Enabled reads true until it is first set.
    /// </summary>
    static bool GetBool(string key, bool varsayilan)
    {
        return PlayerPrefs.GetInt(key, varsayilan ? 1 : 0) == 1;
    }

    static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    /// <summary>
    /// Also keeps GameState.ControlTypeCache, which the player controller and the stats read, in
    /// step with the saved value.
    /// </summary>
    public static ControlTypes ControlType
    {
        get
        {
            // The cache is overwritten on every read, so a read also undoes any change made to
            // GameState.ControlTypeCache elsewhere. An absent key gives 0, which is Split.
            GameState.ControlTypeCache = (ControlTypes)PlayerPrefs.GetInt("ControlType");
            return GameState.ControlTypeCache;
        }

        set
        {
            PlayerPrefs.SetInt("ControlType", (int)value);
            GameState.ControlTypeCache = value;
        }
    }

    /// <summary>
    /// A first read makes and keeps a nick like "Player12345". An empty value (a nick field left
    /// blank) keeps the current nick.
    /// </summary>
    public static string ServerNick
    {
        get
        {
            // An absent key reads as an empty string, which leads to the new nick.
            string nick = PlayerPrefs.GetString("ServerNick");
            if (nick.Length == 0)
            {
                // The int overload of Random.Range excludes its upper bound, so the number runs
                // from 10000 to 99999 and always has five digits.
                nick = "Player" + Random.Range(10000, 100000);
                PlayerPrefs.SetString("ServerNick", nick);
            }
            return nick;
        }

        set
        {
            // A whitespace-only value is rejected as well. An accepted value is saved untrimmed,
            // so " ace " keeps its spaces.
            if (value == null || value.Trim().Length == 0)
                return;

            PlayerPrefs.SetString("ServerNick", value);
        }
    }

    /// <summary>
    /// The same setting as OptionsManager.Sensivity.
    /// </summary>
    public static float Sensivity
    {
        // An unset sensitivity reads 0, because no default is passed.
        get { return PlayerPrefs.GetFloat("opt_sens"); }
        set { PlayerPrefs.SetFloat("opt_sens", value); }
    }

    public static float Fov
    {
        // The HasKey check gives 60 until a value is saved; GetFloat alone would return 0 for an
        // unset key.
        get { return PlayerPrefs.HasKey("Fov") ? PlayerPrefs.GetFloat("Fov") : 60f; }
        set { PlayerPrefs.SetFloat("Fov", value); }
    }

    public static bool btn180Enabled
    {
        get { return GetBool("btn180Enabled", true); }
        set { SetBool("btn180Enabled", value); }
    }

    public static bool HideGuiEnabled
    {
        get { return GetBool("HideGuiEnabled", false); }
        set { SetBool("HideGuiEnabled", value); }
    }

    public static bool IsMinimapDisabled
    {
        get { return GetBool("IsMinimapDisabled", false); }
        set { SetBool("IsMinimapDisabled", value); }
    }

    public static bool InGameHintsDisabled
    {
        get { return GetBool("InGameHintsDisabled", false); }
        set { SetBool("InGameHintsDisabled", value); }
    }

    public static int InGameHintsSayac
    {
        // Reads 0 until first written.
        get { return PlayerPrefs.GetInt("InGameHintsSayac"); }
        set { PlayerPrefs.SetInt("InGameHintsSayac", value); }
    }

    /// <summary>
    /// This key is in none of the backup lists, so GetPrefJson never sends it and SaveDataRestore
    /// never restores it. The same is true of FirstStart, ExtraCaseSonGosterilme, the QuestDaily
    /// counters and the AppInstalled keys.
    /// </summary>
    public static bool controls160Reset
    {
        get { return GetBool("controls160Reset", false); }
        set { SetBool("controls160Reset", value); }
    }

    public static bool FirstStart
    {
        get { return GetBool("FirstStart", true); }
        set { SetBool("FirstStart", value); }
    }

    public static bool RemoveAdsBuy
    {
        get { return GetBool("RemoveAdsBuy", false); }
        set { SetBool("RemoveAdsBuy", value); }
    }

    public static int ExtraCase
    {
        get { return PlayerPrefs.GetInt("ExtraCase"); }
        set { PlayerPrefs.SetInt("ExtraCase", value); }
    }

    /// <summary>
    /// Unix time of the last extra case reward.
    /// </summary>
    public static int ExtraCaseSonGosterilme
    {
        // Reads 0 when unset, which is the Unix epoch.
        get { return PlayerPrefs.GetInt("ExtraCaseSonGosterilme"); }
        set { PlayerPrefs.SetInt("ExtraCaseSonGosterilme", value); }
    }

    public static int BoostCaseCount
    {
        get { return PlayerPrefs.GetInt("BoostCaseCount"); }
        set { PlayerPrefs.SetInt("BoostCaseCount", value); }
    }

    /// <summary>
    /// Seconds played towards the next booster case.
    /// </summary>
    public static int BoostCaseTimer
    {
        get { return PlayerPrefs.GetInt("BoostCaseTimer"); }
        set { PlayerPrefs.SetInt("BoostCaseTimer", value); }
    }

    public static bool BoostCaseGiven
    {
        get { return GetBool("BoostCaseGiven", false); }
        set { SetBool("BoostCaseGiven", value); }
    }

    /// <summary>
    /// Seconds played towards the next wheel credit bonus.
    /// </summary>
    public static int LuckyWheelTimer
    {
        get { return PlayerPrefs.GetInt("LuckyWheelTimer"); }
        set { PlayerPrefs.SetInt("LuckyWheelTimer", value); }
    }

    public static bool FreeWheelSpended
    {
        get { return GetBool("FreeWheelSpended", false); }
        set { SetBool("FreeWheelSpended", value); }
    }

    public static int QuestDailyGameCount
    {
        // The daily quest counters also read 0 when unset. Nothing in this class resets them.
        get { return PlayerPrefs.GetInt("QuestDailyGameCount"); }
        set { PlayerPrefs.SetInt("QuestDailyGameCount", value); }
    }

    public static int QuestDailyScore
    {
        get { return PlayerPrefs.GetInt("QuestDailyScore"); }
        set { PlayerPrefs.SetInt("QuestDailyScore", value); }
    }

    public static int QuestDailyPlayTime
    {
        get { return PlayerPrefs.GetInt("QuestDailyPlayTime"); }
        set { PlayerPrefs.SetInt("QuestDailyPlayTime", value); }
    }

    public static int QuestDailyLevelComplete
    {
        get { return PlayerPrefs.GetInt("QuestDailyLevelComplete"); }
        set { PlayerPrefs.SetInt("QuestDailyLevelComplete", value); }
    }

    public static void SetAppInstalled(string package, bool installed)
    {
        // There is one key per package string: "AppInstalled_" followed by the package exactly as
        // given.
        SetBool("AppInstalled_" + package, installed);
    }

    /// <summary>
    /// A device has progress once it has played a game or holds coins.
    /// </summary>
    static bool IlerlemeVar
    {
        get
        {
            // Both keys read 0 when absent, so a fresh install has no progress. A single coin or a
            // single finished game is enough to count as progress.
            return PlayerPrefs.GetInt("toplam_oyun") > 0 || PlayerPrefs.GetInt("coin") > 0;
        }
    }

    /// <summary>
    /// The player's saved data: "id" (the signed-in user, else the device), "progress", "consent",
    /// and every key of the lists above that this device holds.
    /// </summary>
    public static JSONObject GetPrefJson()
    {
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);

        // A signed-in Social user is identified by that user's id; otherwise the device identifier
        // is used.
        json.AddField("id", Social.localUser.authenticated ? Social.localUser.id : SystemInfo.deviceUniqueIdentifier);
        json.AddField("progress", IlerlemeVar);
        // Only an explicit Accept sends true. Any other consent state sends false.
        json.AddField("consent", Advertisements.Instance.GetConsent() == GDPRConsent.Accept);

        // Keys this device has never written are left out rather than sent as 0. On restore, an
        // absent field leaves the local value untouched.
        foreach (string key in intKeys)
            if (PlayerPrefs.HasKey(key))
                json.AddField(key, PlayerPrefs.GetInt(key));

        foreach (string key in floatKeys)
            if (PlayerPrefs.HasKey(key))
                json.AddField(key, PlayerPrefs.GetFloat(key));

        foreach (string key in stringKeys)
            if (PlayerPrefs.HasKey(key))
                json.AddField(key, PlayerPrefs.GetString(key));

        return json;
    }

    /// <summary>
    /// Writes the saved data the server sent back, only on a device without progress, then
    /// refreshes the main menu's coins, inventory and options.
    /// </summary>
    public static void SaveDataRestore(SocketIOEvent e)
    {
        JSONObject data = e.data;

        // Progress is checked first. For example, a device holding 5 coins keeps its own data even
        // if the server's copy is larger. A null payload, or one that is not a JSON object, is
        // skipped as well.
        if (IlerlemeVar || data == null || data.type != JSONObject.Type.OBJECT)
        {
            Debug.Log("SaveDataRestore: ilerleme var ya da veri yok, geri yuklenmedi");
            return;
        }

        foreach (string key in intKeys)
            if (data.HasField(key))
                PlayerPrefs.SetInt(key, (int)data[key].n);

        foreach (string key in floatKeys)
            if (data.HasField(key))
                PlayerPrefs.SetFloat(key, (float)data[key].n);

        foreach (string key in stringKeys)
            if (data.HasField(key))
                PlayerPrefs.SetString(key, data[key].str);

        // Consent can only be raised to true here, never lowered. It is raised only when this
        // device has not already recorded a consent choice.
        if (data.HasField("consent") && data["consent"].b && !Advertisements.Instance.UserConsentWasSet())
            Advertisements.Instance.SetUserConsent(true);

        // The restored values are written to disk before the menu refreshes read them.
        PlayerPrefs.Save();
        Debug.Log("SaveDataRestore: veriler geri yuklendi");

        // FindObjectOfType returns null when no active InventoryManager is loaded. In that case
        // the inventory refresh is skipped and only the prefs are changed.
        InventoryManager inventoryManager = Object.FindObjectOfType<InventoryManager>();
        if (inventoryManager != null)
            inventoryManager.Reload();

        if (GameState.Options != null)
        {
            GameState.Options.UIGuncelle();
            if (GameState.Options.txtNickPh != null)
                GameState.Options.txtNickPh.text = ServerNick;
        }

        // Unity's bool conversion of an Object is false for a destroyed object as well as for
        // null, so a destroyed music object is skipped.
        if (GameState.mainMenuMusic)
            GameState.mainMenuMusic.Yenile();
    }
}
