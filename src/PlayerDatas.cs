/*
 * Holds player settings, progress and coin count for the session and mirrors them to Persistence.
 * Awake publishes the component as the static Instance and loads every field; each property setter
 * other than Coin writes the new value and saves immediately. Coins are kept in an EncryptedInt,
 * and only AddCoin writes them to storage, after also notifying listeners and playing a sound. Two
 * static helpers report the love mark total and how many of those flags are currently set.
 */
using UnityEngine;
using Evlevio.MVVM;
using Evlevio;

public class PlayerDatas : RuntimeData
{
    /// <summary>
    /// Assigned in each Awake, so the most recently awakened component is the one others reach.
    /// </summary>
    public static PlayerDatas Instance;

    public int gameClearedCount;
    public bool isHasGameData;
    public bool isGameCleared;
    public bool isFlashLightOn;
    private EncryptedInt coinCount;

    public bool isEnableSound = true;
    public bool isEnableMusic = true;
    public bool isEnableVibration = true;

    private void Awake()
    {
        Instance = this;
        Load();
    }

    #region property

    /// <summary>
    /// The setter raises the bindable change but does not persist; AddCoin stores the encrypted
    /// value afterwards.
    /// </summary>
    [Bindable()]
    public int Coin
    {
        get { return coinCount.Value; }
        set
        {
            coinCount.Value = value;
            OnPropertyChanged("Coin", value);
        }
    }

    public int GameClearedCount
    {
        get { return gameClearedCount; }
        set
        {
            gameClearedCount = value;
            Persistence.SetValue(SaveKeys.GameClearedCount, value);
            Persistence.Save();
        }
    }

    public bool IsHasGameData
    {
        get { return isHasGameData; }
        set
        {
            isHasGameData = value;
            Persistence.SetValue(SaveKeys.IsHasGameData, value);
            Persistence.Save();
        }
    }

    public bool IsGameCleared
    {
        get { return isGameCleared; }
        set
        {
            isGameCleared = value;
            Persistence.SetValue(SaveKeys.IsGameCleared, value);
            Persistence.Save();
        }
    }

    public bool IsEnableVibration
    {
        get { return isEnableVibration; }
        set
        {
            isEnableVibration = value;
            Persistence.SetValue(SaveKeys.IsEnableVibration, value);
            Persistence.Save();
        }
    }

    public bool IsEnableSound
    {
        get
        {
            return isEnableSound;
        }
        set
        {
            isEnableSound = value;
            Persistence.SetValue(SaveKeys.IsEnableSound, value);
            Persistence.Save();
        }
    }

    public bool IsEnableMusic
    {
        get
        {
            return isEnableMusic;
        }
        set
        {
            isEnableMusic = value;
            Persistence.SetValue(SaveKeys.IsEnableMusic, value);
            Persistence.Save();

            // Music is the only setting whose setter also broadcasts SETTING_UPDATED.
            NotificationCenter.Instance.PostNotification("SETTING_UPDATED", null);
        }
    }

    public bool IsFlashLightOn
    {
        get { return isFlashLightOn; }
        set
        {
            isFlashLightOn = value;
            Persistence.SetValue(SaveKeys.IsFlashLightOn, value);
            Persistence.Save();
        }
    }

    #endregion

    #region public methods

    public void Load()
    {
        // The sentinel default detects a missing coin entry, which is seeded and saved before
        // being read back below.
        if (Persistence.GetValue<string>(SaveKeys.CoinCount, "IsNull") == "IsNull")
        {
            Persistence.SetValue(SaveKeys.CoinCount, "b");
            Persistence.Save();
        }

        coinCount = new EncryptedInt(Persistence.GetValue<string>(SaveKeys.CoinCount));
        // Sound, music and vibration default to on when nothing is stored; the remaining fields
        // take the GetValue default.
        isEnableMusic = Persistence.GetValue<bool>(SaveKeys.IsEnableMusic, true);
        isEnableSound = Persistence.GetValue<bool>(SaveKeys.IsEnableSound, true);
        isEnableVibration = Persistence.GetValue<bool>(SaveKeys.IsEnableVibration, true);
        isHasGameData = Persistence.GetValue<bool>(SaveKeys.IsHasGameData);
        gameClearedCount = Persistence.GetValue<int>(SaveKeys.GameClearedCount);
        isGameCleared = Persistence.GetValue<bool>(SaveKeys.IsGameCleared);
        isFlashLightOn = Persistence.GetValue<bool>(SaveKeys.IsFlashLightOn);
    }

    /// <summary>
    /// Also handles negative counts through SubCoin; the notification and sound play either way,
    /// then the encrypted value is stored.
    /// </summary>
    public void AddCoin(int count)
    {
        Coin += count;
        NotificationCenter.Instance.PostNotification("MSG_UPDATE_COIN", null);
        GameManager.Sound.PlaySE(Sounds.se_getmoney);
        Persistence.SetValue(SaveKeys.CoinCount, coinCount.EncryptedValue);
        Persistence.Save();
    }

    public void SubCoin(int count)
    {
        AddCoin(-count);
    }

    #endregion

    public static int GetTotalMarkCount()
    {
        return 20;
    }

    public static int GetCurrentMarkCount()
    {
        // Counts love_mark_01 through love_mark_20, since D2 pads to two digits, whose status is
        // Normal or Hidden; the loop bound matches GetTotalMarkCount.
        int mark = 0;
        for (int i = 1; i <= 20; i++)
        {
            string markStrID = "love_mark_" + i.ToString("D2");
            int status = FlagManager.Instance.GetFlagStatus(markStrID);
            if (status == EventFlagStatus.Normal || status == EventFlagStatus.Hidden)
                mark++;
        }
        return mark;
    }
}
