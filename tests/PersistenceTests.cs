/*
 * Checks Persistence, which stores typed values in PlayerPrefs under the SaveKeys names, and its
 * save slots: a slot snapshots the current keys, replays them into PlayerPrefs and can be deleted
 * while the pool keeps the others.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PersistenceTests : GameRun
{
    /// <summary>
    /// A plain class with a field and a list, used to check that an object round trips whole.
    /// </summary>
    public class Point
    {
        public int X;
        public List<string> Names;
    }

    [Fact]
    public void TypedValuesRoundTripAndFallBackToDefaults()
    {
        Persistence.SetValue(SaveKeys.MovieCount, 3);
        Persistence.SetValue(SaveKeys.IsEnableMusic, true);
        Persistence.SetValue(SaveKeys.IsEnableSound, false);
        Persistence.SetValue(SaveKeys.CurrentScene, "photoroom");
        // An enum is written as its name, Twitter, and read back as the enum value.
        Persistence.SetValue(SaveKeys.CurrentDirection, SocialTypes.Twitter);
        Persistence.SetValue(SaveKeys.ItemControllerItems, new Point { X = 7, Names = new List<string> { "a", "b" } });
        // Storing null removes the key, so later reads fall back to the default passed in.
        Persistence.SetValue(SaveKeys.CurrentX, null);

        Assert.Equal(3, Persistence.GetValue<int>(SaveKeys.MovieCount));
        Assert.True(Persistence.GetValue<bool>(SaveKeys.IsEnableMusic));
        // A false bool is stored as the int 0, and the default true given to GetValue does not
        // override it.
        Assert.False(Persistence.GetValue<bool>(SaveKeys.IsEnableSound, true));
        Assert.Equal(0, PlayerPrefs.GetInt("IsEnableSound", -1));
        Assert.Equal("photoroom", Persistence.GetValue<string>(SaveKeys.CurrentScene));
        Assert.Equal("Twitter", PlayerPrefs.GetString("CurrentDirection"));
        Assert.Equal(SocialTypes.Twitter, Persistence.GetValue<SocialTypes>(SaveKeys.CurrentDirection));
        Point point = Persistence.GetValue<Point>(SaveKeys.ItemControllerItems);
        Assert.Equal(7, point.X);
        Assert.Equal(new[] { "a", "b" }, point.Names);

        Assert.False(PlayerPrefs.HasKey("CurrentX"));
        Assert.Equal(5, Persistence.GetValue(SaveKeys.CurrentX, 5));
        // Unset keys return the default given, an empty string for string, and null for a class.
        Assert.Equal(1.5f, Persistence.GetValue(SaveKeys.CurrentY, 1.5f));
        Assert.True(Persistence.GetValue(SaveKeys.IsGameCleared, true));
        Assert.Equal("", Persistence.GetValue<string>(SaveKeys.CurrentSource));
        Assert.Null(Persistence.GetValue<Point>(SaveKeys.LastLoginDate));
        Assert.Throws<System.ArgumentException>(() => Persistence.ConvertKey("SaveDataPoolKeys"));
    }

    [Fact]
    public void ASaveSlotIsWrittenReplayedAndRemoved()
    {
        Persistence.SetValue(SaveKeys.MovieCount, 4);
        Persistence.SetValue(SaveKeys.CurrentScene, "class4f14r,door1");
        PlayerPrefs.SetFloat("CurrentY", 2.5f);
        string key = Persistence.GenerateSaveDatakey();
        Persistence.SaveCurrentDatas(key, "class4f14r,2026-12-18 10:00:00");
        // The key is SDK followed by 4 and then 14 digits, and with one slot saved the pool string
        // is just that key.
        Assert.Matches("^SDK[0-9]{4}[0-9]{14}$", key);
        Assert.Equal(key, PlayerPrefs.GetString("SaveDataPoolKeys"));

        Persistence.SetValue(SaveKeys.MovieCount, 9);
        Persistence.SetValue(SaveKeys.CurrentX, 12);
        Persistence.SetValue(SaveKeys.CurrentScene, "floor3");
        // Loading replays the slot: MovieCount returns from 9 to 4, CurrentX, which was unset at
        // save time, is removed, and CurrentY, written straight to PlayerPrefs, comes back as 2.5.
        Persistence.LoadSaveData(key);

        Assert.Equal(4, Persistence.GetValue<int>(SaveKeys.MovieCount));
        Assert.False(PlayerPrefs.HasKey("CurrentX"));
        Assert.Equal("class4f14r,door1", Persistence.GetValue<string>(SaveKeys.CurrentScene));
        Assert.Equal(2.5f, PlayerPrefs.GetFloat("CurrentY", 0f));
        Assert.Equal("class4f14r,2026-12-18 10:00:00", PlayerPrefs.GetString("LastSaveTime"));
        Assert.Equal(key, PlayerPrefs.GetString("CurrentSaveDataKey"));

        string other = Persistence.GenerateSaveDatakey();
        Persistence.SaveCurrentDatas(other, "floor3,now");
        // Deleting the first slot removes its key, leaves only the other in the pool, and empties
        // CurrentSaveDataKey.
        Persistence.DeleteSaveData(key);
        Assert.False(PlayerPrefs.HasKey(key));
        Assert.Equal(other, PlayerPrefs.GetString("SaveDataPoolKeys"));
        Assert.Equal("", PlayerPrefs.GetString("CurrentSaveDataKey"));
    }
}
