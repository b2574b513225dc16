/*
 * Serializable record of per-platform version, link and message strings, plus a ratio stored as
 * text.
 */
using UnityEngine;
using System;

[Serializable]
public class BhopProVersionInfo
{
    public string android_version;
    public string android_url;
    public string android_message;

    public string ios_version;
    public string ios_url;
    public string ios_message;

    public string chartboost_ratio;
}
