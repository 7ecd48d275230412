// Stand-in for Anti-Cheat Toolkit (CodeStage): the obscured types hold plain values and ObscuredPrefs
// keeps them in PlayerPrefs; nothing is encrypted.
using System;
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        private int _value;

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt { _value = value }; }
        public static implicit operator int(ObscuredInt value) { return value._value; }
        public override string ToString() { return _value.ToString(CultureInfo.InvariantCulture); }
    }

    [Serializable]
    public struct ObscuredFloat
    {
        private float _value;

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat { _value = value }; }
        public static implicit operator float(ObscuredFloat value) { return value._value; }
        public override string ToString() { return _value.ToString(CultureInfo.InvariantCulture); }
    }

    [Serializable]
    public struct ObscuredBool
    {
        private bool _value;

        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool { _value = value }; }
        public static implicit operator bool(ObscuredBool value) { return value._value; }
        public override string ToString() { return _value.ToString(); }
    }

    [Serializable]
    public sealed class ObscuredString
    {
        private string _value = string.Empty;

        public ObscuredString()
        {
        }

        public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString { _value = value }; }
        public static implicit operator string(ObscuredString value) { return (object)value == null ? null : value._value; }
        public override string ToString() { return _value; }
    }

    /// <summary>
    /// Keys and values go to PlayerPrefs exactly as given, so plain PlayerPrefs reads the same data
    /// under the same key. The real ObscuredPrefs encrypts both keys and values, so saves written
    /// by one are not readable by the other.
    /// </summary>
    public static class ObscuredPrefs
    {
        public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }
        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
        public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.GetString(key, defaultValue); }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
        public static bool GetBool(string key, bool defaultValue = false) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }
        public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
        public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
    }
}
