/*
 * Static helpers: FormatTime builds a zero-padded clock string from seconds, the two
 * GetURLParameter overloads split a URL's query into key and value pairs, and
 * WaitForSecondsIgnoreTimeScale is a coroutine that waits on real time.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

internal class CommonMethod
{
    /// <summary>
    /// 格式化时间
    /// </summary>
    internal static string FormatTime(float time, bool showHour, bool showMinute)
    {
        #region 格式化字符串
        string strTime = string.Empty;

        if (showHour)
        {
            int hour = Mathf.FloorToInt((time / 3600) % 24);
            if (hour / 10 >= 1)
                strTime += hour + ":";
            else
                strTime += "0" + hour + ":";
        }
        if (showMinute)
        {
            int minute = Mathf.FloorToInt((time / 60) % 60);
            if (minute / 10 >= 1)
                strTime += minute + ":";
            else
                strTime += "0" + minute + ":";
        }

        int second = Mathf.FloorToInt(time % 60);
        if (second / 10 >= 1)
            strTime += second;
        else
            strTime += "0" + second;
        #endregion
        return strTime;
    }

    /// <summary>
    /// 获得URL参数
    /// </summary>
    internal static string GetURLParameter(string url, string key)
    {
        string value = string.Empty;
        // Only the text between the first '?' and any second '?' is read. Each value is the text
        // after its pair's first '='. The first matching key wins and an absent key yields an
        // empty string, so key y in page?x=1&y=2 gives 2.
        if (url.IndexOf('?') < 0)
            return value;
        string queryString = url.Split('?')[1];
        string[] strs = queryString.Split('&');
        foreach (string str in strs)
        {
            string[] kvs = str.Split('=');
            if (kvs[0] == key)
            {
                value = kvs.Length > 1 ? kvs[1] : string.Empty;
                break;
            }
        }
        return value;
    }

    internal static Dictionary<string, string> GetURLParameter(string url)
    {
        Dictionary<string, string> data = new Dictionary<string, string>();

        if (url.IndexOf('?') < 0)
            return data;
        string queryString = url.Split('?')[1];
        string[] strs = queryString.Split('&');
        foreach (string str in strs)
        {
            string[] kvs = str.Split('=');
            // Dictionary.Add throws ArgumentException when the same key appears twice in the
            // query.
            data.Add(kvs[0], kvs.Length > 1 ? kvs[1] : string.Empty);
        }
        return data;
    }

    internal static IEnumerator WaitForSecondsIgnoreTimeScale(float time)
    {
        // Uses realtimeSinceStartup, so Time.timeScale, even at zero, does not stretch the wait.
        // The check runs once per frame and can end up to a frame late; a zero or negative time
        // ends without yielding.
        float targetTime = Time.realtimeSinceStartup + time;
        while (Time.realtimeSinceStartup < targetTime)
        {
            yield return new WaitForEndOfFrame();
        }
    }
}
