/*
 * A Russian dictionary keyed by the English UI strings. Every value equals its key except PRO and
 * EASY, which gain a "--" suffix.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TranslateContents : MonoBehaviour
{
    /// <summary>
    /// The collection initializer calls Add for each pair, so a duplicate key would throw when the
    /// class is first used.
    /// </summary>
    public static Dictionary<string, string> Russian = new()
    {
       {"MODS","MODS"},
       {"m_mods","m_mods"},
       {"Buy","Buy"},
       {"OPEN A CASE","OPEN A CASE"},
       {"sell","sell"},
       {"INVENTORY","INVENTORY"},
       {"Graphic Quality","Graphic Quality"},
       {"Shadows","Shadows"},
       {"G_Fastest","G_Fastest"},
       {"G_Fast","G_Fast"},
       {"G_Simple","G_Simple"},
       {"G_Good","G_Good"},
       {"G_Beautiful","G_Beautiful"},
       {"G_Fantastic","G_Fantastic"},
       {"G_Shadows","G_Shadows"},
       {"G_Anti Aliasing","G_Anti Aliasing"},
       {"Reset Sensivity","Reset Sensivity"},
       {"Sound","Sound"},
       {"Sensivty:","Sensivty:"},
       {"SETTINGS","SETTINGS"},
       {"Random Mode","Random Mode"},
       {"RANDOM","RANDOM"},
       {"parkour","parkour"},
       {"NEW UPDATE","NEW UPDATE"},
       {"Update","Update"},
       {"Close","Close"},
       {"m_market","m_market"},
       {"m_inventory","m_inventory"},
       {"m_settings","m_settings"},
       {"m_quit","m_quit"},
       {"rank","rank"},
       {"info messages","info messages"},
       {"LOADING","LOADING"},
       {"MAPS","MAPS"},
       {"MARKET","MARKET"},
       {"FREE GIVEAWAYS","FREE GIVEAWAYS"},
       {"INSTALL","INSTALL"},

       {"PRO","PRO--"},
       {"EASY","EASY--"},
    };
}
