/*
 * Checks the horror productions that play after scene changes, taps, closed close-ups and camera
 * turns, plus the corridor lights and a ray-triggered ghost. Continue saves a position with the
 * opening done and restarts the game. It then raises every production's ProduceRate to 99 before
 * tapping Continue, so the first scene change can already pick a production. Produced lists the
 * names of what sits under DustbinController, which is where these tests look for a playing
 * production.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HorrorTests : GameRun
{
    // A game under way in a scene, every production sure to be picked.
    private void Continue(string scene, int x = 0, int y = 0, Directions facing = Directions.Right)
    {
        SaveAt(scene, x, y, facing);
        PlayerPrefs.SetInt("floor4_opening", 4);
        StartWithGameData();
        // The rates are changed after the restart has built the generator, because Restart resets
        // the host.
        foreach (HorrorProductionData data in HorrorGenerator.Instance.Productions)
            data.ProduceRate = 99;
        Tap("Continue");
        Wait(3f);
    }

    private static string[] Produced()
    {
        // Passing true also counts inactive children, so a production shows up as soon as it is
        // parented there.
        return DustbinController.Instance.GetComponentsInChildren<HorrorProduction>(true).Select(p => p.name).ToArray();
    }

    [Fact]
    public void AfterASceneChangeOneProductionOfTheRightTypePlays()
    {
        Continue("class3f24r");
        // Nothing plays in the first 12.5 seconds; by 14 seconds exactly one HorrorFade is there,
        // it is gone 2.5 seconds later, and no second one follows while IsProduced stays true.
        Wait(12.5f);
        Assert.Empty(Produced());
        Wait(1.5f);
        Assert.Equal(new[] { "HorrorFade(Clone)" }, Produced());
        Assert.True(HorrorGenerator.Instance.IsProduced);
        Wait(2.5f);
        Assert.Empty(Produced());
        Wait(20f);
        Assert.Empty(Produced());

        GameController.Instance.LoadScene("class4f14r", "door1");
        // LoadScene clears IsProduced; this time the production leaves nothing under the dustbin,
        // but the HUD bag button carries an iTween.
        Assert.False(HorrorGenerator.Instance.IsProduced);
        Wait(14.5f);
        Assert.True(HorrorGenerator.Instance.IsProduced);
        Assert.Empty(Produced());
        Assert.NotNull(GUIGroup.Instance.HUD.transform.Find("Foreground/TopRight/Bag").GetComponent<iTween>());
    }

    [Fact]
    public void TapsClosingACloseUpAndTurningTriggerTheirTypes()
    {
        Continue("class3f24r");
        Wait(5f);
        // With IsProduced forced true, eleven press-and-release pairs at (100,200) yield a single
        // HorrorFade, and posting CLOSE_DETAIL adds none.
        HorrorGenerator.Instance.IsProduced = true;
        for (int i = 0; i < 11; i++)
        {
            Program.Command("down 100 200");
            Program.Command("up");
        }
        Assert.Equal(new[] { "HorrorFade(Clone)" }, Produced());
        Wait(3f);
        NotificationCenter.Instance.PostNotification("CLOSE_DETAIL", null);
        Assert.Equal(new[] { "HorrorFade(Clone)" }, Produced());

        FlagManager.Instance.SetFlagStatus("LK_SCRAP_ONOPHOTO", 1);
        // Trimming the camera-rotation list to ECMouseEmitter makes the Left turn deterministic;
        // it spawns three ECGhostMouse within 0.5 seconds, and all are gone 3 seconds later.
        HorrorGenerator.Instance.ProductionDictionary[HorrorProductionTypes.Ghost3DCameraRotating].RemoveAll(d => d.Prefab != "horror/ECMouseEmitter");
        GameController.Instance.LoadScene("floor4", "");
        Wait(2f);
        Tap("Left");
        Assert.Equal(new[] { "ECMouseEmitter(Clone)" }, Produced());
        Wait(0.5f);
        Assert.Equal(3, DustbinController.Instance.GetComponentsInChildren<ECGhostMouse>().Length);
        Wait(3f);
        Assert.Empty(DustbinController.Instance.GetComponentsInChildren<ECGhostMouse>());
    }

    [Fact]
    public void CorridorLightsFlickerOnlyOnceTheOpeningIsDone()
    {
        Continue("floor4", 10, 3);
        Transform lights = GameController.Instance.CurrentScene.transform.Find("ECBackgroundLayer/4f_map/lights");
        Assert.Equal(3, lights.GetComponentsInChildren<ECCorridorLightEffect>().Length);

        // When floor4_opening is 4 the corridor has three light effects; at 1, reloading the scene
        // leaves none.
        FlagManager.Instance.SetFlagStatus("floor4_opening", 1);
        GameController.Instance.LoadScene("floor4", "");
        lights = GameController.Instance.CurrentScene.transform.Find("ECBackgroundLayer/4f_map/lights");
        Assert.Empty(lights.GetComponentsInChildren<ECCorridorLightEffect>());
    }

    [Fact]
    public void TheCamerasRayPlaysAGhostItMeets()
    {
        // Standing at (24,4) facing back plays se_shock within half a second and disables the
        // trigger; 2 seconds later the game is unlocked and RayGhost has been removed.
        Continue("floor1", 24, 4, Directions.Back);
        Wait(0.5f);
        Assert.Equal("se_shock", GameManager.Sound.SEPlayer.clip.name);
        BoxCollider trigger = GameController.Instance.CurrentScene.transform.Find("ECEventLayer/RayGhost").GetComponent<BoxCollider>();
        Assert.False(trigger.enabled);
        Wait(2f);
        Assert.False(GameController.Instance.IsLock);
        Assert.Null(GameController.Instance.CurrentScene.transform.Find("ECEventLayer/RayGhost"));
    }
}
