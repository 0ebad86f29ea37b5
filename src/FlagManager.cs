/*
 * Keeps the event flags, each an int PlayerPrefs entry under the flag's own name, defaulting to
 * its status in MasterDatas.Flags (else 0). A plain set only stores the value; saveful also writes
 * the store to disk, and inited applies the trigger rows. Either of them posts MSG_FLAG_UPDATED
 * with the flag's name, so the events showing it follow.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlagManager : Singleton<FlagManager>
{
    private readonly Dictionary<string, int> defaults = new Dictionary<string, int>();

    public void Load()
    {
        defaults.Clear();
        foreach (FlagData data in MasterDatas.Flags)
        {
            defaults[data.Flag] = data.Status;
        }
    }

    public int GetFlagStatus(ECEventFlags flag)
    {
        return GetFlagStatus(flag.ToString());
    }

    public int GetFlagStatus(string flag)
    {
        int status;
        return PlayerPrefs.GetInt(flag, defaults.TryGetValue(flag, out status) ? status : 0);
    }

    public void SetFlagStatus(ECEventFlags flag, int status, bool saveful = false, bool inited = false)
    {
        SetFlagStatus(flag.ToString(), status, saveful, inited);
    }

    public void SetFlagStatus(string flag, int status, bool saveful = false, bool inited = false)
    {
        PlayerPrefs.SetInt(flag, status);
        if (saveful)
        {
            Commit();
        }
        if (inited)
        {
            UpdateFlags(flag);
        }
        else if (saveful)
        {
            NotificationCenter.Instance.PostNotification(MSG.FLAG_UPDATED, flag);
        }
    }

    /// <summary>
    /// Applies the trigger rows of the flag (of every flag when it is empty), and of the flags they
    /// set in turn, then posts MSG_FLAG_UPDATED.
    /// </summary>
    public void UpdateFlags(string flag)
    {
        var pending = new Queue<string>();
        if (string.IsNullOrEmpty(flag))
        {
            foreach (string key in MasterDatas.Triggers.Keys)
            {
                pending.Enqueue(key);
            }
        }
        else
        {
            pending.Enqueue(flag);
        }
        while (pending.Count > 0)
        {
            List<TriggerData> rows;
            if (!MasterDatas.Triggers.TryGetValue(pending.Dequeue(), out rows))
            {
                continue;
            }
            foreach (TriggerData row in rows)
            {
                if (GetFlagStatus(row.Flag) == row.Status && GetFlagStatus(row.TargetFlag) != row.TargetStatus)
                {
                    PlayerPrefs.SetInt(row.TargetFlag, row.TargetStatus);
                    pending.Enqueue(row.TargetFlag);
                }
            }
        }
        NotificationCenter.Instance.PostNotification(MSG.FLAG_UPDATED, flag);
    }

    public void Commit()
    {
        PlayerPrefs.Save();
    }
}
