/*
 * Asset listing XP entries, each with a name, level and XP.
 */
using System;
using UnityEngine;

[Serializable] 
public class XPInfo {
    public string name = "Rookie";
    public int level;
    public int xp;
}

public class XPInfoData : ScriptableObject {
    public XPInfo[] xpInfoList;
}
