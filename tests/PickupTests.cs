// In class4f13r: the bag, a line of text, the flashlight and the dark, coins, love marks, scraps, the map and the phone.
using System.Linq;
using UnityEngine;
using Xunit;

public class PickupTests : GameRun
{
    // Continues a saved game standing in class4f13r, holding the items given.
    private void Enter(string items = "\"item_flashlight2\"")
    {
        PlayerPrefs.SetString("CurrentScene", "class4f13r");
        PlayerPrefs.SetString("ItemControllerItems", "[" + items + "]");
        ContinueGame(7f);
    }

    private static GameObject Find(string name)
    {
        // FindObjectsOfType only returns active objects, so a null here means the object is either
        // missing or inactive.
        return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(go => go.name == name);
    }

    private static string Line
    {
        // The part of the current line that the text panel's sprite text has printed so far.
        get { return GUIGroup.Instance.Text.Text.SpriteText.text; }
    }

    [Fact]
    public void TheBagListsTheItemsAndSelectingOneEquipsItAndShowsIt()
    {
        // Bag buttons keep the saved order, and each icon's texture is named after its item.
        Enter("\"item_cat\",\"item_flashlight2\",\"item_calender\"");
        Tap("Bag");
        Wait(1f);
        ItemButton[] buttons = GUIGroup.Instance.Bag.ItemParent.GetComponentsInChildren<ItemButton>();
        Assert.Equal(new[] { "item_cat", "item_flashlight2", "item_calender" }, buttons.Select(b => b.Name));
        Assert.Equal("item_cat", buttons[0].Sprite.material.mainTexture.name);

        // Selecting an item equips it: the HUD bag button switches to the item's sprite with the
        // _u suffix, the button gains focus, and the image shows the item's name key.
        Tap(buttons[0].gameObject);
        Assert.Equal("item_cat", ItemManager.Instance.CurrentItem);
        Assert.Equal("item_cat_u", GUIGroup.Instance.HUD.BagButton.CurrentSprite.name);
        Assert.True(buttons[0].Focus.activeSelf);
        Assert.True(GUIGroup.Instance.Bag.Image.gameObject.activeSelf);
        Assert.Equal("LK_ITEM_CAT_NAME", GUIGroup.Instance.Bag.Image.Text.text);

        // Selecting the calendar moves focus off the first button and shows it as a smart item
        // instead of the image.
        Tap(buttons[2].gameObject);
        Assert.False(buttons[0].Focus.activeSelf);
        Assert.False(GUIGroup.Instance.Bag.Image.gameObject.activeSelf);
        Assert.True(GUIGroup.Instance.Bag.SmartItems[0].gameObject.activeSelf);
        Assert.Equal("item_calender", GUIGroup.Instance.Bag.SmartItems[0].Name);

        Tap("Close");
        Wait(1f);
        Tap("Bag");
        Wait(1f);
        // After the bag is closed and reopened, the calendar button is still marked Selected.
        Assert.True(GUIGroup.Instance.Bag.ItemParent.GetComponentsInChildren<ItemButton>().Single(b => b.Name == "item_calender").Selected);
    }

    [Fact]
    public void ALinePrintsACharacterAtATimeHoldsAndFades()
    {
        Enter();
        Tap("Blackboard");
        Wait(0.7f);
        // After 0.7 seconds only part of the key is printed; StartsWith takes the expected prefix
        // first, so the printed text must be a leading part of the key.
        Assert.True(Line.Length > 0 && Line.Length < "LK_CLASS4F13R_BOARD".Length);
        Assert.StartsWith(Line, "LK_CLASS4F13R_BOARD");
        Wait(2f);
        // About 2.7 seconds in, the whole line is shown; 5 seconds later the text object is
        // hidden.
        Assert.Equal("LK_CLASS4F13R_BOARD", Line);
        Assert.True(GUIGroup.Instance.Text.Text.gameObject.activeSelf);
        Wait(5f);
        Assert.False(GUIGroup.Instance.Text.Text.gameObject.activeSelf);
    }

    [Fact]
    public void WithTheFlashlightOffTheCornerIsTooDarkAndOnItsLetterIsFound()
    {
        Enter();
        Assert.False(PlayerDatas.Instance.IsFlashLightOn);
        // With the flashlight off, tapping Dark shows the common line and sets class4f13r_letter
        // to 1; getting another item does not turn the light on.
        Tap("Dark");
        Wait(1f);
        Assert.Equal("LK_COMMON_01", Line);
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("class4f13r_letter"));
        ItemManager.Instance.OnGetItem("item_cat");
        Assert.False(PlayerDatas.Instance.IsFlashLightOn);

        // Turning the light on activates Beam and leaves Dark missing or inactive, so Letter can
        // be tapped and its scrap is marked found with 1.
        Tap("Light");
        Assert.True(PlayerDatas.Instance.IsFlashLightOn);
        Assert.True(Find("Beam").activeSelf);
        Assert.Null(Find("Dark"));
        Tap("Letter");
        Wait(1f);
        Assert.Equal("LK_SCRAP_CLASS4F13R_LETTER_TITLE", GUIGroup.Instance.ScrapDetail.Title.text);
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("LK_SCRAP_CLASS4F13R_LETTER"));

        // The light state survives a restart from saved data.
        Restart();
        Assert.True(PlayerDatas.Instance.IsFlashLightOn);
    }

    [Fact]
    public void ACoinRisesThenJoinsTheBalanceAndStaysTaken()
    {
        Enter();
        Tap("Coin02");
        CoinCountEffect effect = Object.FindObjectsOfType<CoinCountEffect>().FirstOrDefault();
        // The +1 effect appears before the balance changes; after 1.5 seconds the coin is added,
        // the HUD reads x1, and clear_coin_02 becomes 2.
        Assert.Equal("+1", effect.Count.text);
        Assert.Equal(0, PlayerDatas.Instance.Coin);
        Wait(1.5f);
        Assert.Equal(1, PlayerDatas.Instance.Coin);
        Assert.Equal("x1", GUIGroup.Instance.HUD.CoinValue.text);
        Assert.Equal(2, FlagManager.Instance.GetFlagStatus("clear_coin_02"));
        Wait(2f);
        Assert.Null(Object.FindObjectsOfType<CoinCountEffect>().FirstOrDefault());

        // After a restart and continue, the coin is no longer in the room and the balance of 1 is
        // kept.
        Restart();
        Tap("Continue");
        Wait(7f);
        Assert.Null(Find("Coin02"));
        Assert.Equal(1, PlayerDatas.Instance.Coin);
    }

    [Fact]
    public void LoveMarksCountAndTheTwentiethGivesTheScrap()
    {
        // Eighteen marks start at 2 and two, 16 and 17, at 1; after the LoveMark tap the panel
        // reads 19/20, and the SilverMark tap makes it 20/20.
        for (int i = 1; i <= 20; i++)
            PlayerPrefs.SetInt("love_mark_" + i.ToString("D2"), i == 16 || i == 17 ? 1 : 2);
        PlayerPrefs.SetInt("IsFlashLightOn", 1);
        Enter();
        Tap("LoveMark");
        Wait(1f);
        Assert.Equal("19/20", GUIGroup.Instance.Mark.CurrentCount.text);
        Tap("Close");
        Wait(1f);

        // The first SilverMark tap opens no mark panel; only after the Light tap has activated
        // Glow does the same tap count.
        Tap("SilverMark");
        Wait(1f);
        Assert.False(GUIGroup.Instance.Mark.gameObject.activeSelf);
        Tap("Light");
        Assert.True(Find("Glow").activeSelf);
        Tap("SilverMark");
        Wait(1f);
        Assert.Equal("20/20", GUIGroup.Instance.Mark.CurrentCount.text);
        // The scrap flag is still 0 while the panel shows 20/20; closing the panel sets it to 1
        // and opens the scrap detail.
        Assert.Equal(0, FlagManager.Instance.GetFlagStatus("LK_SCRAP_AIAIKASA"));
        Tap("Close");
        Wait(1f);
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("LK_SCRAP_AIAIKASA"));
        Assert.Equal("LK_SCRAP_AIAIKASA_TITLE", GUIGroup.Instance.ScrapDetail.Title.text);
    }

    [Fact]
    public void TheScrapbookListsTheScrapsFoundAndOpensOne()
    {
        PlayerPrefs.SetInt("LK_SCRAP_CLASS4F13R_LETTER", 1);
        Enter();
        Tap("Scrap");
        Wait(1f);
        ScrapItem[] rows = GUIGroup.Instance.Scrap.ItemParent.GetComponentsInChildren<ScrapItem>();
        // Every scrap in MasterDatas gets a row; an unfound one shows ??? and has its collider
        // disabled, so it cannot be tapped.
        Assert.Equal(MasterDatas.Scraps.Count, rows.Length);
        ScrapItem letter = rows.Single(r => r.Data.ID == "LK_SCRAP_CLASS4F13R_LETTER");
        ScrapItem unfound = rows.Single(r => r.Data.ID == "LK_SCRAP_AIAIKASA");
        Assert.Equal("LK_SCRAP_CLASS4F13R_LETTER_TITLE", letter.Title.text);
        Assert.Equal("???", unfound.Title.text);
        Assert.False(unfound.GetComponent<BoxCollider2D>().enabled);
        Tap(letter.gameObject);
        Wait(1f);
        Assert.Equal("LK_SCRAP_CLASS4F13R_LETTER_CONTENT", GUIGroup.Instance.ScrapDetail.ContentParent.GetComponentInChildren<ScrapContent>().Content.text);
    }

    [Fact]
    public void TheFloor4NewsReadsThenHoldsTheGameForItsLinesAndOpensTheMap()
    {
        SaveAt("floor4", 37, 3);
        PlayerPrefs.SetInt("floor4_opening", 4);
        PlayerPrefs.SetInt("floor4_news", 1);
        ContinueGame(8f);
        // The map button stays hidden until the news sequence has run.
        Assert.False(GUIGroup.Instance.HUD.MapButton.activeSelf);

        Tap("News");
        Wait(5f);
        Assert.Equal("LK_SCRAP_FLOOR4_NEWS_TITLE", GUIGroup.Instance.ScrapDetail.Title.text);
        // Reading the news does not lock the game; closing it does, and the lock holds for the
        // lines and is released about 10 seconds later.
        Assert.False(GameController.Instance.IsLock);
        Tap("Close");
        Wait(7f);
        Assert.True(GameController.Instance.IsLock);
        Assert.Equal("LK_EVENTTEXT_OP11", Line);
        Wait(10f);
        Assert.False(GameController.Instance.IsLock);
        // Once the sequence ends, floor4_news is 4, the scrap is found, the ghost generator flag
        // is 1, and the map button is shown.
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("floor4_news"));
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("LK_SCRAP_FLOOR4_NEWS"));
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("floor4_ghost_generator"));
        Assert.True(GUIGroup.Instance.HUD.MapButton.activeSelf);

        Tap("Map");
        Wait(1f);
        // Opening the map leaves its HUD button with no children, and IsShowMap survives a
        // restart.
        Assert.Equal(0, GUIGroup.Instance.HUD.MapButton.transform.childCount);
        Assert.Equal(PanelBase.PanelStatus.Showed, GUIGroup.Instance.Map.Status);
        Restart();
        Assert.True(Persistence.GetValue<bool>(SaveKeys.IsShowMap));
    }

    [Fact]
    public void TheCalendarTakenInTheClassroomTurnsOverInTheBag()
    {
        PlayerPrefs.SetString("CurrentScene", "class2f33r");
        ContinueGame(7f);
        Tap("Calender");
        Wait(1f);
        Assert.True(ItemManager.Instance.ContainsItem("item_calender"));
        Tap("Background");
        Wait(1f);
        Tap("Bag");
        Wait(1f);
        Tap(GUIGroup.Instance.Bag.ItemParent.GetComponentsInChildren<ItemButton>().Single(b => b.Name == "item_calender").gameObject);
        // Turning the calendar over in the bag sets item_calender_b to 4 and marks the classroom
        // pickup cleared with 2.
        Tap("CalenderBack");
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("item_calender_b"));
        Assert.Equal(2, FlagManager.Instance.GetFlagStatus("clear_class2f33r_item_calender"));
    }

    [Fact]
    public void TheMapShowsTheFloorWithTheRoomLitOtherFloorsAndStaysInBounds()
    {
        PlayerPrefs.SetInt("IsShowMap", 1);
        Enter();
        Tap("Map");
        Wait(1f);
        MapPanel map = GUIGroup.Instance.Map;
        // Index 3 is the fourth floor, the current one: it opens at scale 0.8 with its button lit,
        // the current room's highlight on and a neighbouring room's off.
        Assert.True(map.MapObjects[3].activeSelf);
        Assert.Equal(0.8f, map.MapObjects[3].transform.localScale.x);
        Assert.Equal("btn_floor4o", map.MapButtons[3].CurrentSprite.name);
        Assert.True(map.MapObjects[3].transform.Find("class4f13r").GetChild(0).gameObject.activeSelf);
        Assert.False(map.MapObjects[3].transform.Find("class4f14r").GetChild(0).gameObject.activeSelf);
        Assert.False(map.Me.gameObject.activeSelf);

        // Choosing Floor2 shows index 1, hides index 3 and lights that floor's button.
        Tap("Floor2");
        Assert.True(map.MapObjects[1].activeSelf);
        Assert.False(map.MapObjects[3].activeSelf);
        Assert.Equal("btn_floor2o", map.MapButtons[1].CurrentSprite.name);

        Program.Command("down 360 640");
        Program.Command("move 720 1280");
        Program.Command("up");
        // A drag by (360,640) leaves the floor at (180,315); after twenty scroll steps zoom it to
        // 2, the same drag reaches (540,955).
        Assert.Equal(new Vector3(180f, 315f, 0f), map.MapObjects[1].transform.localPosition);
        for (int i = 0; i < 20; i++)
            Program.Command("scroll 1");
        Assert.Equal(2f, map.MapObjects[1].transform.localScale.x, 3);
        Program.Command("down 360 640");
        Program.Command("move 720 1280");
        Program.Command("up");
        Assert.Equal(new Vector3(540f, 955f, 0f), map.MapObjects[1].transform.localPosition);
        for (int i = 0; i < 20; i++)
            Program.Command("scroll -1");
        // Zooming back out by twenty steps returns the floor to (180,315), keeping it inside the
        // bounds.
        Assert.Equal(new Vector3(180f, 315f, 0f), map.MapObjects[1].transform.localPosition);
    }

    [Fact]
    public void ThePhoneRingsEveryTenMinutesAndIsAnsweredOrDeclined()
    {
        StartWithGameData();
        Tap("Save1");
        // Just over ten minutes after loading Save1, the phone panel shows with the music muted
        // and the ring playing.
        Wait(603f);
        PhonePanel phone = Shown<PhonePanel>();
        Assert.Equal(0f, GameManager.Sound.BGMPlayer.volume);
        Assert.Equal("se_telephone", GameManager.Sound.SEPlayer.clip.name);

        // Answering hides Accept, centres Decline at x 0 and plays a se_phone_ clip; Decline
        // closes the panel within a second and restores the music volume to 1.
        Tap("Accept");
        Assert.False(phone.AcceptButton.activeSelf);
        Assert.Equal(0f, phone.DeclineButton.transform.localPosition.x);
        Assert.StartsWith("se_phone_", phone.Sound.clip.name);
        Assert.True(phone.Sound.isPlaying);

        Tap("Decline");
        Wait(1f);
        Assert.Null(Shown<PhonePanel>());
        Assert.Equal(1f, GameManager.Sound.BGMPlayer.volume);
    }
}
