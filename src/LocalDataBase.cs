/*
 * Wraps Unity's PlayerPrefs with typed getters that return a caller-given default when a key is
 * missing. Bools are stored as the ints 1 or 0, and doubles, longs and DateTimes as
 * invariant-culture strings, so each such key must be read back with the matching getter here.
 * Save forces pending writes to disk.
 */
using UnityEngine;
using System;
using System.Globalization;

public static class LocalDataBase
{
    private static int TrueValue = 1;
    /// <summary>
    /// Left at int's default of 0; GetBool treats any stored int other than TrueValue as false, so
    /// a key set to 2 through SetInt reads as false.
    /// </summary>
    private static int FalseValue;

    public static void Clear()
    {
        // Deletes every PlayerPrefs key, including keys written outside this class.
        PlayerPrefs.DeleteAll();
    }

    public static void SetBool(string key, bool valuebool)
    {
        PlayerPrefs.SetInt(key, valuebool ? TrueValue : FalseValue);
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        if (HasKey(key))
        {
            return PlayerPrefs.GetInt(key) == TrueValue;
        }
        return defaultValue;
    }

    public static double GetDouble(string key, double defaultValue)
    {
        if (HasKey(key))
        {
            string str = PlayerPrefs.GetString(key);
            try
            {
                // The round-trip "R" text from ToUniString, parsed with invariant culture, gives
                // back the same double on any device locale; text that cannot be parsed yields the
                // default.
                return double.Parse(str, NumberStyles.Float, NumberFormatInfo.InvariantInfo);
            }
            catch (FormatException)
            {
                return defaultValue;
            }
            catch (OverflowException)
            {
                return defaultValue;
            }
        }
        return defaultValue;
    }

    public static float GetFloat(string key, float defaultValue)
    {
        if (HasKey(key))
        {
            return PlayerPrefs.GetFloat(key);
        }
        return defaultValue;
    }

    public static int GetInt(string key, int defaultValue)
    {
        if (HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        return defaultValue;
    }

    public static long GetLong(string key, long defaultValue)
    {
        if (HasKey(key))
        {
            // PlayerPrefs has no 64-bit integer type, so longs are stored as decimal strings.
            string str = PlayerPrefs.GetString(key);
            try
            {
                return long.Parse(str, NumberStyles.Integer, NumberFormatInfo.InvariantInfo);
            }
            catch (FormatException)
            {
                return defaultValue;
            }
            catch (OverflowException)
            {
                return defaultValue;
            }
        }
        return defaultValue;
    }

    public static DateTime GetDateTime(string key, DateTime defaultValue)
    {
        // The default's own binary form is the fallback, so a missing or unparseable key returns
        // defaultValue unchanged.
        return DateTime.FromBinary(GetLong(key, defaultValue.ToBinary()));
    }

    public static string GetString(string key, string defaultValue)
    {
        if (HasKey(key))
        {
            return PlayerPrefs.GetString(key);
        }
        return defaultValue;
    }

    public static void Remove(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }

    public static void SetDateTime(string key, DateTime value)
    {
        if (value.Kind == DateTimeKind.Local)
        {
            // Local values are converted to UTC before encoding, so they read back with Kind Utc;
            // Utc and Unspecified values are stored as given.
            value = value.ToUniversalTime();
        }
        LocalDataBase.SetLong(key, value.ToBinary());
    }

    public static void SetDouble(string key, double value)
    {
        PlayerPrefs.SetString(key, ToUniString(value));
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void SetLong(string key, long value)
    {
        PlayerPrefs.SetString(key, ToUniString(value));
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static string ToUniString(double value)
    {
        return value.ToString("R", NumberFormatInfo.InvariantInfo);
    }

    public static string ToUniString(long value)
    {
        return value.ToString("D", NumberFormatInfo.InvariantInfo);
    }
}
