/*
 * Saves the first-run timestamp under "kayittarihi" only when that key is empty, then loads it
 * into KayitTarihi on every call, so later runs keep the first value; the format gives 18 digits.
 */
using System;
using UnityEngine;

public static class Kullanici
{
    public static string KayitTarihi;

    public static void KayitKontrol()
    {
        if (PlayerPrefs.GetString("kayittarihi").Length == 0)
        {
            string tarih = DateTime.Now.ToString("yyyyMMddHHmmssffff");
            PlayerPrefs.SetString("kayittarihi", tarih);
        }

        KayitTarihi = PlayerPrefs.GetString("kayittarihi");

        Debug.Log("kayittarihi:" + KayitTarihi);
    }

}
