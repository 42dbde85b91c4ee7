// Stand-in for SecurityPlayerPrefs (PlayerPrefs kept encrypted): the calls go to UnityEngine.PlayerPrefs, unencrypted.
using UnityEngine;

public static class SecurityPlayerPrefs
{
    public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
    public static void Save() { PlayerPrefs.Save(); }
}
