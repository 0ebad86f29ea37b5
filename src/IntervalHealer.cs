/*
 * Brings a count back up by one every Interval seconds of real time until it is full, keeping the
 * time the current wait began under IntervalHealDate, so the wait goes on while the game is
 * closed. GetCount and SetCount reach the count it heals.
 */
using System;
using System.Globalization;
using UnityEngine;

public class IntervalHealer : MonoBehaviour
{
    public float Interval = 1800f;

    public Func<int> GetCount;
    public Action<int> SetCount;

    /// <summary>
    /// "--:--" when the count is at max, else the minutes and seconds left until it grows by one.
    /// </summary>
    public string GetTimeRemaining(int max)
    {
        DateTime now = DateTime.Now;
        string stored = Persistence.GetValue<string>(SaveKeys.IntervalHealDate);
        DateTime start;
        while (GetCount() < max)
        {
            if (!DateTime.TryParse(stored, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out start))
            {
                start = now;
                Save(start);
            }
            TimeSpan left = start.AddSeconds(Interval) - now;
            if (left > TimeSpan.Zero)
            {
                return string.Format("{0:00}:{1:00}", (int)left.TotalMinutes, left.Seconds);
            }
            SetCount(GetCount() + 1);
            stored = start.AddSeconds(Interval).ToString("o");
            Save(start.AddSeconds(Interval));
        }
        if (!string.IsNullOrEmpty(stored))
        {
            Persistence.SetValue(SaveKeys.IntervalHealDate, string.Empty);
            Persistence.Save();
        }
        return "--:--";
    }

    private void Save(DateTime start)
    {
        Persistence.SetValue(SaveKeys.IntervalHealDate, start.ToString("o"));
        Persistence.Save();
    }
}
