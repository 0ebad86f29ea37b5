/*
 * Stores typed values in PlayerPrefs under SaveKeys member names and keeps named save slots.
 * SetValue and GetValue choose a PlayerPrefs call by type and fall back to LitJson JSON.
 * SaveCurrentDatas packs every SaveKeys entry present into one string under a key from
 * GenerateSaveDatakey, which also records that key in a comma-joined pool. LoadSaveData wipes the
 * live entries, replays a slot and marks it current. DeleteSaveData removes a slot from storage,
 * from the pool and from that pointer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

using UnityEngine;
using LitJson;

public sealed class Persistence
{
    /// <summary>
    /// Reserved key names for slot bookkeeping; LastSaveTime matches the final line
    /// SaveCurrentDatas writes.
    /// </summary>
    public class SystemKeys
    {
        public const string SaveDataPoolKeys = "SaveDataPoolKeys";
        public const string CurrentSaveDataKey = "CurrentSaveDataKey";
        public const string LastSaveTime = "LastSaveTime";

    }

    #region Common settings

    /// <summary>
    /// 统计储存项
    /// </summary>
    public static uint Record = 0;

    public const BindingFlags Flag = BindingFlags.Instance | BindingFlags.Public |
            BindingFlags.NonPublic;

    public static SaveKeys ConvertKey(string key)
    {
        // Enum.Parse here is case-sensitive and throws ArgumentException for a name that is not a
        // SaveKeys member.
        return (SaveKeys)System.Enum.Parse(typeof(SaveKeys), key);
    }

    public static void SetValue(SaveKeys saveKey, object value)
    {
        string strKey = saveKey.ToString();
        // Checks run in order: a bool is stored as 1 or 0, an enum by name, and other non-null
        // objects as JSON. A null value writes nothing, so any earlier entry remains.
        if (value is int)
        {
            PlayerPrefs.SetInt(MakeKey(strKey), (int)value);
        }
        else if (value is bool)
        {
            PlayerPrefs.SetInt(MakeKey(strKey), ((bool)value ? 1 : 0));
        }
        else if (value is float)
        {
            PlayerPrefs.SetFloat(MakeKey(strKey), (float)value);
        }
        else if (value is string)
        {
            PlayerPrefs.SetString(MakeKey(strKey), Convert.ToString(value));
        }
        else if (value is Enum)
        {
            PlayerPrefs.SetString(MakeKey(strKey), value.ToString());
        }
        else if (value != null)
        {
            PlayerPrefs.SetString(MakeKey(strKey), JsonMapper.ToJson(value));
        }
    }

    private static string MakeKey(string key)
    {
        // Returns the key unchanged, so stored keys are exactly the enum names that Test,
        // SaveCurrentDatas and LoadSaveData read directly.
        return key;
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }
    #endregion

    public static T GetValue<T>(SaveKeys saveKey)
    {
        // Uses default(T): a missing bool reads false, an int reads 0, and a string reads empty,
        // since Convert.ToString turns null into an empty string.
        return GetValue<T>(saveKey, default(T));
    }

    public static T GetValue<T>(SaveKeys saveKey, T defaultValue)
    {
        string strKey = saveKey.ToString();
        Type type = typeof(T);
        // Branches mirror SetValue. Types other than int, float, string, bool and enums, such as
        // long or double, take the JSON branch.
        if (type == typeof(System.Int32))
        {
            return (T)(object)PlayerPrefs.GetInt(MakeKey(strKey), (int)(object)defaultValue);
        }
        else if (type == typeof(System.Single))
        {
            return (T)(object)PlayerPrefs.GetFloat(MakeKey(strKey), (float)(object)defaultValue);
        }
        else if (type == typeof(System.String))
        {
            return (T)(object)PlayerPrefs.GetString(MakeKey(strKey), Convert.ToString(defaultValue));
        }
        else if (type == typeof(System.Boolean))
        {
            // Only a stored 1 reads as true; any other int reads false.
            object boolean = (PlayerPrefs.GetInt(MakeKey(strKey), ((bool)(object)defaultValue ? 1 : 0)) == 1);
            return (T)boolean;
        }
        else if (type.IsEnum)
        {
            // Reads the stored enum name, or the default's name when absent, and parses it. A name
            // no longer defined in T throws.
            return (T)Enum.Parse(typeof(T), PlayerPrefs.GetString(MakeKey(strKey), defaultValue.ToString()));
        }
        else
        {
            string json = PlayerPrefs.GetString(MakeKey(strKey));
            // A missing or empty entry returns defaultValue instead of passing an empty string to
            // LitJson.
            if (string.IsNullOrEmpty(json))
                return defaultValue;
            return JsonMapper.ToObject<T>(json);
        }
    }

    public static void ClearAllDatas()
    {
        PlayerPrefs.DeleteAll();
    }

    public static void Test()
    {
        // Builds C# statements that would recreate each SaveKeys entry present, escaping double
        // quotes in strings. The text is logged and passed to ShareService's share view.
        string[] keys = Enum.GetNames(typeof(SaveKeys));
        string sharedValue = string.Empty;
        foreach (string key in keys)
        {
            if (PlayerPrefs.HasKey(key))
            {
                // The probes rely on PlayerPrefs returning the supplied default when a key holds
                // another type. Getting the marker text back means the value is not a string, so
                // the int read, then the float read, is tried.
                string str = PlayerPrefs.GetString(key, "TheKey'sValueIsNotString");
                if ("TheKey'sValueIsNotString" != str)
                {
                    sharedValue += "PlayerPrefs.SetString(\"" + key + "\",\"" + str.Replace("\"", "\\\"") + "\");\n";
                    continue;
                }
                int i = PlayerPrefs.GetInt(key, int.MinValue);
                if (i != int.MinValue)
                {
                    sharedValue += "PlayerPrefs.SetInt(\"" + key + "\"," + i + ");\n";
                    continue;
                }
                float f = PlayerPrefs.GetFloat(key, float.MinValue);
                if (f != float.MinValue)
                {
                    sharedValue += "PlayerPrefs.SetFloat(\"" + key + "\"," + f + "F);\n";
                    continue;
                }
            }
        }
        Debug.Log(sharedValue);
        ShareService.Instance.ShowShareView(sharedValue);
    }

    public static void SaveCurrentDatas(string saveDataKey, string lastTime)
    {
        // Packs each present entry as a line of type letter, key, comma and value, for example
        // iCoins,250 or fSpeed,1.5. It uses the same marker probing as Test.
        string[] keys = Enum.GetNames(typeof(SaveKeys));
        string slotData = string.Empty;
        foreach (string key in keys)
        {
            if (PlayerPrefs.HasKey(key))
            {
                string str = PlayerPrefs.GetString(key, "TheKey'sValueIsNotString");
                if ("TheKey'sValueIsNotString" != str)
                {
                    slotData += "s" + key + "," + str + "\n";
                    continue;
                }
                int i = PlayerPrefs.GetInt(key, int.MinValue);
                if (i != int.MinValue)
                {
                    slotData += "i" + key + "," + i + "\n";
                    continue;
                }
                float f = PlayerPrefs.GetFloat(key, float.MinValue);
                if (f != float.MinValue)
                {
                    slotData += "f" + key + "," + f + "\n";
                    continue;
                }
            }
        }
        // Save Last Save Time.
        slotData += "sLastSaveTime," + lastTime;

        // The LastSaveTime line has no trailing newline. Writing and flushing here also persists a
        // pool entry added by GenerateSaveDatakey.
        PlayerPrefs.SetString(saveDataKey, slotData);
        PlayerPrefs.Save();
        Debug.Log(slotData);
    }

    public static string GenerateSaveDatakey()
    {
        // Random.Range with int bounds excludes the upper one. The key is SDK, then four digits
        // from 1000 to 9998, then a yyyyMMddHHmmss timestamp.
        string key = "SDK" + UnityEngine.Random.Range(1000, 9999) + System.DateTime.Now.ToString("yyyyMMddHHmmss");
        List<string> saveDataPoolKeys = new List<string>();
        // An empty pool starts a fresh list, since splitting an empty string would add one empty
        // entry.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString(SystemKeys.SaveDataPoolKeys)))
        {
            saveDataPoolKeys.AddRange(PlayerPrefs.GetString(SystemKeys.SaveDataPoolKeys).Split(','));
        }

        // The key is added only if absent, and nothing is flushed here; a later PlayerPrefs.Save,
        // as in SaveCurrentDatas, persists the pool.
        if (!saveDataPoolKeys.Contains(key))
        {
            saveDataPoolKeys.Add(key);
            PlayerPrefs.SetString(SystemKeys.SaveDataPoolKeys, string.Join(",", saveDataPoolKeys.ToArray()));
        }
        return key;
    }

    public static void LoadSaveData(string key)
    {
        string datas = PlayerPrefs.GetString(key);
        Debug.Log(datas);
        string[] lines = datas.Split('\n');
        string[] keys = Enum.GetNames(typeof(SaveKeys));
        // Live SaveKeys entries are deleted first so values missing from the slot do not carry
        // over. A missing slot reads as empty, leaving them cleared and nothing restored.
        foreach (string item in keys)
        {
            PlayerPrefs.DeleteKey(item);
        }
        PlayerPrefs.Save();

        foreach (string item in lines)
        {
            if (string.IsNullOrEmpty(item))
                continue;
            string type = item.Substring(0, 1);
            // 获得键名长度
            int keyLength = 0;
            // Counts characters from index 1 up to the first comma. For iCoins,250 this gives 5,
            // so the key is Coins and the value starts at index 7 as 250; later commas stay in the
            // value.
            for (int i = 1; i < item.Length; i++)
            {
                if (item[i] != ',')
                {
                    keyLength++;
                }
                else
                {
                    break;
                }
            }
            string _key = item.Substring(1, keyLength);
            string value = item.Substring(keyLength + 2, item.Length - keyLength - 2);
            // Lines with any other type letter are only logged. The sLastSaveTime line is restored
            // as a plain string entry.
            if (type == "i")
            {
                PlayerPrefs.SetInt(_key, Convert.ToInt32(value));
            }
            else if (type == "f")
            {
                PlayerPrefs.SetFloat(_key, Convert.ToSingle(value));
            }
            else if (type == "s")
            {
                PlayerPrefs.SetString(_key, value);
            }
            Debug.Log("Type:" + type + " Key:" + _key + " Value:" + value);
        }

        // Marks the loaded slot as current and flushes every restored entry.
        PlayerPrefs.SetString(SystemKeys.CurrentSaveDataKey, key);
        PlayerPrefs.Save();
    }

    public static void DeleteSaveData(string key)
    {
        // Only the slot and its bookkeeping change; live SaveKeys values stay as they are.
        PlayerPrefs.DeleteKey(key);

        List<string> saveDataPoolKeys = new List<string>();
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString(SystemKeys.SaveDataPoolKeys)))
        {
            saveDataPoolKeys.AddRange(PlayerPrefs.GetString(SystemKeys.SaveDataPoolKeys).Split(','));
        }
        if (saveDataPoolKeys.Contains(key))
        {
            saveDataPoolKeys.Remove(key);
            PlayerPrefs.SetString(SystemKeys.SaveDataPoolKeys, string.Join(",", saveDataPoolKeys.ToArray()));
        }

        // Clears the current-slot pointer when it names the deleted slot.
        if (PlayerPrefs.GetString(SystemKeys.CurrentSaveDataKey) == key)
        {
            PlayerPrefs.SetString(SystemKeys.CurrentSaveDataKey, string.Empty);
        }
        PlayerPrefs.Save();
    }
}
