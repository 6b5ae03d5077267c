// Stand-in for the CodeStage Anti-Cheat Toolkit's ObscuredPrefs: stores through PlayerPrefs, no encryption.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        /// <summary>Kept only because callers set it; nothing is encrypted.</summary>
        public static string CryptoKey;

        public static string GetString(string key) { return PlayerPrefs.GetString(key); }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
        public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
        public static void Save() { PlayerPrefs.Save(); }
    }
}
