/*
 * Drives the title menu: each time the panel is enabled it refreshes the mark counter, hides the
 * continue button once the game is cleared, and restacks the visible buttons so none leave a gap.
 * Starting a new game asks for confirmation only when a continuable save exists, then fades out,
 * rebuilds the persisted store through ResetSaveDatas, reloads game data and shows the opening.
 * Continuing fades out and loads the scene and entry source held by Navigation. The Save1 to Save5
 * methods wipe every PlayerPrefs key, write a fixed set of progress keys, flush, reload game data
 * and then go through the same path as continuing. A few helpers open store pages, add coins, wipe
 * storage, open a save-data panel after repeated taps, or log how many "clear_" flags are
 * finished.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Title menu panel built on the Panel base, which calls OnPanelShowed and OnEscape. Its public
/// methods take no arguments, so they can be bound directly to menu buttons. The state it reads and
/// writes lives in PlayerPrefs, Persistence, PlayerDatas and Navigation, so it keeps almost nothing
/// of its own between shows.
/// </summary>
public class StartupPanel : Panel
{
	/// <summary>
	/// Shows collected marks over total marks as "current/total"; it is rewritten every time the
	/// panel is enabled.
	/// </summary>
	public tk2dTextMesh CurrentMarkCount;
	/// <summary>
	/// One-shot switch read by OnPanelShowed: when true on a show, the store review prompt replaces
	/// the interstitial and the flag drops back to false, so one setting yields one prompt.
	/// </summary>
	public bool IsShowReview = false;
	/// <summary>
	/// Parent whose active children are restacked vertically, 70 units apart, in OnEnable.
	/// </summary>
	public Transform ButtonParent;
	/// <summary>
	/// Label for the completion rate, filled from GameController on every show.
	/// </summary>
	public tk2dTextMesh CurrentCompleteRate;
	/// <summary>
	/// Its active state is also the test GameStart uses for "a save would be overwritten", so
	/// whatever hides or shows it also changes whether the confirm dialog appears.
	/// </summary>
	public GameObject ContinueButton;
	/// <summary>
	/// Number of ShowSave calls so far; it is only ever incremented here, so once past 10 it stays
	/// past 10.
	/// </summary>
	public int CurrentShowSave = 0;

	/// <summary>
	/// Runs after the base show logic, then fills the rate label and starts the title music. On any
	/// one show it fires exactly one of the review prompt or the interstitial, never both.
	/// </summary>
	protected override void OnPanelShowed ()
	{
		base.OnPanelShowed ();
		// The rate from GameController is inserted into a localized template, so the label wording
		// follows the current language.
		this.CurrentCompleteRate.text = Localize.Format (Strings.LK_COMPLETE_RATE, GameController.Instance.GetCompleteRate ());
		GameManager.Sound.PlayBGM (Musics.bgm_title);
		// The flag is cleared before the prompt opens, so a later show falls through to the
		// interstitial even if the prompt is still on screen.
		if (IsShowReview) {
			IsShowReview = false;
			ShareService.Instance.ShareToStore (Localize.Format (Strings.LK_REVIEW_DIALOG_TITLE), Localize.Format (Strings.LK_REVIEW_DIALOG_CONTENT));
		} else {
			// Reached on every show where no review was pending.
			Native.DisplayInterstitial ();
		}
	}

	/// <summary>
	/// Opens a fixed store listing through Application.OpenURL, which hands the address to the
	/// platform.
	/// </summary>
	public void jusou_link_1()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.horror");
	}

	/// <summary>
	/// Same as jusou_link_1 but with a second fixed listing.
	/// </summary>
	public void jusou_link_2()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.horror2");
	}
	
	/// <summary>
	/// The back or escape key on this panel quits the application instead of going to another
	/// panel.
	/// </summary>
	protected override void OnEscape ()
	{
		Native.ApplicationQuit ();
	}

	/// <summary>
	/// Unity calls this every time the panel object becomes active, so the counter, the continue
	/// button and the button layout are recomputed each time play returns to the title.
	/// </summary>
	void OnEnable ()
	{
		// The leading string.Empty turns the line into string concatenation, so the integers are
		// appended as text; for example 7 of 20 marks gives "7/20".
		this.CurrentMarkCount.text = string.Empty + PlayerDatas.GetCurrentMarkCount () + "/" + PlayerDatas.GetTotalMarkCount ();
		// After a clear there is nothing left to continue, so the button hides, and GameStart then
		// skips its overwrite confirmation.
		this.ContinueButton.SetActive (!PlayerDatas.Instance.IsGameCleared);
		// Counts only the buttons actually placed, so hidden buttons take no slot.
		int index = 0;
		// Must run after the SetActive above, because activeInHierarchy is read here and a newly
		// hidden continue button would otherwise keep its slot. Example: children A, Continue
		// (hidden), B put A at y 0 and B at y -70.
		for (int i = 0; i < this.ButtonParent.childCount; i++) {
			var child = this.ButtonParent.GetChild (i);
			if (child.gameObject.activeInHierarchy) {
				child.SetLocalY (index++ * -70);
			}
		}
	}

	/// <summary>
	/// Opens a developer listing page through Application.OpenURL; it is private, so no button can
	/// call it from outside this class.
	/// </summary>
	private void EdgesApps ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=1234567890123456789&hl=ja");
	}

	/// <summary>
	/// Starts a fresh game. When the continue button is visible the player must confirm erasing the
	/// save first; otherwise the same fade-and-reset sequence runs at once.
	/// </summary>
	public void GameStart ()
	{
		// Uses the button's visibility, set in OnEnable from IsGameCleared, as the sign that a
		// save is in progress.
		if (this.ContinueButton.gameObject.activeInHierarchy) {
			var dialog = MessageDialog.Show (Localize.Format (Strings.LK_CLEAR_SAVE_DATA), DialogButtons.YesNo);
			// Only a Yes answer proceeds; any other button closes the dialog with storage
			// untouched.
			dialog.Callback = (buttons) => {
				if (buttons == DialogButtons.Yes) {
					// Fades the title music over 2 seconds, the same length as the screen fade
					// below.
					GameManager.Sound.StopBGM (2f);
					// Everything that changes state is put inside the Fade callback, so the panel,
					// the save data and the next panel all change at the moment the fade calls
					// back rather than before it starts.
					Singleton<GUIGroup>.Instance.Fade (() => {
						this.gameObject.SetActive (false);
						// The reset must come before LoadGameData so the game controller reads the
						// rebuilt store and not the old progress.
						this.ResetSaveDatas ();
						GameController.Instance.LoadGameData ();
						// Shown last, after data is reloaded, so the opening starts from the fresh
						// state.
						Singleton<GUIGroup>.Instance.ShowOpeningPanel ();
					}, 2f);
				}
			};
		} else {
			// No save to protect, so there is no dialog; the steps and their order match the Yes
			// branch exactly.
			GameManager.Sound.StopBGM (2f);
			Singleton<GUIGroup>.Instance.Fade (() => {
				this.gameObject.SetActive (false);
				this.ResetSaveDatas ();
				GameController.Instance.LoadGameData ();
				Singleton<GUIGroup>.Instance.ShowOpeningPanel ();
			}, 2f);
		}
	}

	/// <summary>
	/// Rebuilds persistent storage for a new game. Pass one reads every entry listed in
	/// MasterDatas.Saves, taking the stored value or the entry's default, and collects the raw
	/// PlayerPrefs strings named by the "SaveDataPoolKeys" list. Then the whole store is cleared
	/// and pass two writes those values back. The net effect is that only listed entries and pooled
	/// keys survive, still holding their current values; every other key is lost. For example, an
	/// int entry stored as 0 with default 1 reads 0 and is written back as 0.
	/// </summary>
	public void ResetSaveDatas ()
	{
		// Holds the pooled keys and values collected in pass one; they must be read before
		// ClearAllDatas erases them.
		List<SaveData> saveDatas = new List<SaveData> ();
		for (int i = 0; i < MasterDatas.Saves.Count; i++) {
			var save = MasterDatas.Saves [i];
			// Bools are stored as ints, 1 or 0, so both types are read through GetValue<int>.
			// Convert.ToInt32 needs a numeric DefaultValue and throws on text such as "true".
			if (save.Type == "int" || save.Type == "bool") {
				// Every captured value is held as a string in save.Value, whatever its type, and
				// pass two converts it back.
				save.Value = (Persistence.GetValue<int> (Persistence.ConvertKey (save.Flag), Convert.ToInt32 (save.DefaultValue))).ToString ();
			} else if (save.Type == "float") {
				// Floats round-trip through ToString and Convert.ToSingle, so DefaultValue must
				// parse as a float.
				save.Value = (Persistence.GetValue<float> (Persistence.ConvertKey (save.Flag), Convert.ToSingle (save.DefaultValue))).ToString ();
			} else if (save.Type == "string") {
				save.Value = (Persistence.GetValue<string> (Persistence.ConvertKey (save.Flag), save.DefaultValue)).ToString ();
			}
			// This entry's own value is a comma-separated list of further keys that are stored
			// directly in PlayerPrefs, outside the master list.
			if (save.Flag == "SaveDataPoolKeys") {
				// Read without a default, as the raw PlayerPrefs key Persistence keeps it under (it is
				// no SaveKeys member); a missing or empty list skips the block, so nothing is pooled.
				var saveKeys = save.Value = PlayerPrefs.GetString (save.Flag);
				if (!string.IsNullOrEmpty (saveKeys)) {
					// Split on commas only. For example "slotA,slotB" gives two pooled entries,
					// and no spaces are trimmed.
					var keys = saveKeys.Split (new char[]{ ',' });
					for (int j = 0; j < keys.Length; j++) {
						var s = new SaveData ();
						s.Flag = keys [j];
						s.DefaultValue = string.Empty;
						// Pooled keys are read from PlayerPrefs as given, not through
						// Persistence.ConvertKey, and a missing key reads as an empty string.
						s.Value = PlayerPrefs.GetString (s.Flag);
						saveDatas.Add (s); 
					}
				}
			}
		}
		// Everything not captured above is gone from this point on. The master list is reread
		// below, so it must not change between the two passes.
		Persistence.ClearAllDatas ();
		// Second pass: writes each captured value back under its converted key, with the type
		// taken from the entry's Type field.
		for (int i = 0; i < MasterDatas.Saves.Count; i++) {
			var save = MasterDatas.Saves [i];
			// Types other than "int", "bool", "float" and "string" were never captured and are not
			// written back, so they do not survive the clear.
			if (save.Type == "int") {
				Persistence.SetValue (Persistence.ConvertKey (save.Flag), Convert.ToInt32 (save.Value));
			} else if (save.Type == "bool") {
				// Only the stored value 1 becomes true; 0 or any other integer becomes false.
				Persistence.SetValue (Persistence.ConvertKey (save.Flag), Convert.ToInt32 (save.Value) == 1);
			} else if (save.Type == "float") {
				Persistence.SetValue (Persistence.ConvertKey (save.Flag), Convert.ToSingle (save.Value));
			} else if (save.Type == "string") {
				Persistence.SetValue (Persistence.ConvertKey (save.Flag), save.Value);
			}
			// Pooled keys are restored in the same iteration that rewrites the pool list, so both
			// are written back together.
			if (save.Flag == "SaveDataPoolKeys") {
				PlayerPrefs.SetString (save.Flag, save.Value);
				for (int j = 0; j < saveDatas.Count; j++) {
					var s = saveDatas [j];
					// Written back with PlayerPrefs directly and under the raw key, mirroring how
					// they were read.
					PlayerPrefs.SetString (s.Flag, s.Value);
				}
			}
		}
		// Flushed once after every write, then PlayerDatas and Navigation reload so their
		// in-memory state matches the rebuilt store before any scene loads.
		Persistence.Save ();
		PlayerDatas.Instance.Load ();
		Singleton<Navigation>.Instance.Load ();
	}

	/// <summary>
	/// Opens the settings panel through the shared GUIGroup.
	/// </summary>
	public void Setting ()
	{
		Singleton<GUIGroup>.Instance.ShowSettingPanel (true);
	}

	/// <summary>
	/// Hands off to PlayerServices to show the achievements screen.
	/// </summary>
	public void Achivment ()
	{
		PlayerServices.Instance.ShowAchievements ();
	}

	/// <summary>
	/// Store review with no custom text, unlike the titled dialog that OnPanelShowed opens when
	/// IsShowReview is set.
	/// </summary>
	public void Review ()
	{
		ShareService.Instance.ShareToStore ();
	}

	/// <summary>
	/// Resumes play: fades the music and the screen over 2 seconds, hides this panel inside the
	/// fade callback, then loads Navigation's current scene at its current source.
	/// </summary>
	public void GameContinue ()
	{
		GameManager.Sound.StopBGM (2f);
		Singleton<GUIGroup>.Instance.Fade (() => {
			this.gameObject.SetActive (false);
			// Scene and source are read when the fade calls back, so any Navigation update made
			// before that moment is picked up.
			GameController.Instance.LoadScene (Singleton<Navigation>.Instance.CurrentScene, Singleton<Navigation>.Instance.CurrentSource);
		}, 2f);
	}

	/// <summary>
	/// Preset save state: wipes every PlayerPrefs key, writes a fixed set of progress keys,
	/// flushes, reloads game data and then continues. Unlike Save2 to Save5 it writes no
	/// CurrentScene key, so the scene it opens comes from whatever GameController and Navigation
	/// resolve without one.
	/// </summary>
	public void Save1 ()
	{
		// DeleteAll also erases settings and pooled keys, unlike ResetSaveDatas, so only what is
		// written below exists afterward.
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("IsHasGameData", 1);
		PlayerPrefs.SetInt ("IsFlashLightOn", 1);
		PlayerPrefs.SetString ("CurrentSource", string.Empty);
		PlayerPrefs.SetInt ("CurrentFloor", 1);
		// CoinCount is written as a string literal, not with SetInt, and the value is copied as
		// is.
		PlayerPrefs.SetString ("CoinCount", "ucALZ6h&+@");
		// CurrentX, CurrentY and CurrentDirection place the player on the map grid and set the
		// facing; the direction is stored by enum member name.
		PlayerPrefs.SetInt ("CurrentX", 5);
		PlayerPrefs.SetInt ("CurrentY", 3);
		PlayerPrefs.SetString ("CurrentDirection", EDirection.Right.ToString ());
		PlayerPrefs.SetInt ("IsShowMap", 1);
		// Coin pickup flags are plain 0 or 1 ints, one key per coin numbered 01 to 14.
		PlayerPrefs.SetInt ("coin_01_get", 1);
		PlayerPrefs.SetInt ("coin_02_get", 0);
		PlayerPrefs.SetInt ("coin_03_get", 0);
		PlayerPrefs.SetInt ("coin_04_get", 1);
		PlayerPrefs.SetInt ("coin_05_get", 0);
		PlayerPrefs.SetInt ("coin_06_get", 0);
		PlayerPrefs.SetInt ("coin_07_get", 0);
		PlayerPrefs.SetInt ("coin_08_get", 1);
		PlayerPrefs.SetInt ("coin_09_get", 0);
		PlayerPrefs.SetInt ("coin_10_get", 0);
		PlayerPrefs.SetInt ("coin_11_get", 1);
		PlayerPrefs.SetInt ("coin_12_get", 0);
		PlayerPrefs.SetInt ("coin_13_get", 0);
		PlayerPrefs.SetInt ("coin_14_get", 0);
		// Alpha floats for scene objects, written as exact values.
		PlayerPrefs.SetFloat ("class3f24r_white_Alpha", -0.04999995f);
		PlayerPrefs.SetFloat ("artroom_picture_red_Alpha", 0f);
		PlayerPrefs.SetFloat ("artroom_picture_yellow_Alpha", 0f);
		PlayerPrefs.SetFloat ("artroom_picture_blue_Alpha", 0f);
		PlayerPrefs.SetFloat ("artroom_picture_white_Alpha", 0f);
		// Event flags hold the integer value of an EEventFlagStatus member, so reordering that
		// enum would change what every stored flag means.
		PlayerPrefs.SetInt ("love_mark_01", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_02", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_03", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_04", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_05", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_06", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_07", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_08", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_09", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_10", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_11", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_12", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_13", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_14", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_15", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_16", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("love_mark_17", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("love_mark_18", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("love_mark_19", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_20", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_FLOOR4_NEWS", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_STAFFROOM_KARUMA", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_INFIRMARY_NOTE", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_CLASS4F13R_LETTER", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_CLASS3F23R_LETTER", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_CLASS2F33R_LETTER", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_CHEMICALSUBROOM_DIARY", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_STAFFROOM_OTOISHI", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_ARTROOM", (int)EEventFlagStatus.N);
		// This key is written as a literal 0 rather than through the enum, unlike its neighbours.
		PlayerPrefs.SetInt ("LK_SCRAP_AIAIKASA", 0);
		PlayerPrefs.SetInt ("class4f14r_item_flashlight2", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("floor4_opening", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("floor4_news", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class3f24r_item_boarderaser", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_picture_red", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_picture_yellow", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_picture_blue", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_picture_white", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_note", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_lock_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_lock_open", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("infirmary_item_magnet", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class3f24r_white", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class4f13r_horror", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class4f13r_letter", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class3f23r_horror", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class3f23r_letter", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class2f33r_horror", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class2f33r_letter", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class2f33_check", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("chemicalroom_lock_close", (int)EEventFlagStatus.Done);
		// Open and close keys for the same object are set as a pair of Done and End, so each pair
		// is written together.
		PlayerPrefs.SetInt ("chemicalroom_lock_open", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("chemicalroom_item_key_desk", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("chemicalsubroom_keyup_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("chemicalsubroom_keyup_open", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("chemicalsubroom_item_key_photoroom", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("chemicalsubroom_note", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("photoroomnopower_item_key_switchboard", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("power_of_photoroom_off", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("staffroom_drawer_close", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("staffroom_drawer_open", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("staffroom_drawer_item_envelope", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("staffroom_drawer_item_driver", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("staffroom_drawer_karuma", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("floor4_item_block1", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_check_picture", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_naomidiary", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_block_3", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_horror_girl", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_box_3308_open", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_box_3308_close", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("entrance_box_3309_open", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("entrance_box_3309_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_box_3318_open", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_box_3318_close", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("entrance_box_3319_open", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("entrance_box_3319_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_photo", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("baby_sound", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("toilet_item_bar", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("toilet_blood_door", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("toilet_blood_toilet", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("toilet_horror_baby", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("toilet_horror_naomi", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("toilet_item_block4", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_ohno", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("check_artroom_scrap", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("photoroom_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("photoroom_open", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("b1_board_01", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("b1_board_02", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("b1_board_03", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("b1_board_04", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class3f22_box", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("item_stalkerphoto_b", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("b1_door_not_looked_photo", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("b1_door_board_group", (int)EEventFlagStatus.Done);
		// Flushed before LoadGameData so the reload reads the values just written.
		PlayerPrefs.Save ();
		GameController.Instance.LoadGameData ();
		// Leads into the same fade-and-load path as the continue button.
		GameContinue ();
	}

	/// <summary>
	/// Preset save state like Save1, but it also writes the inventory, a CurrentScene of floor1 and
	/// floor 0, plus the power key, box screw and class2f33r block flags; everything else follows
	/// the same wipe, write, flush, reload and continue order.
	/// </summary>
	public void Save2 ()
	{
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("IsHasGameData", 1);
		PlayerPrefs.SetInt ("IsFlashLightOn", 1);
		PlayerPrefs.SetString ("ItemControllerCurrentItem", string.Empty);
		// The inventory is a JSON array of item ids held in one string, so the quotes must stay
		// escaped; an empty current item means nothing is selected.
		PlayerPrefs.SetString ("ItemControllerItems", "[\"item_cat\",\"item_flashlight2\",\"item_block_1\",\"item_magnet\",\"item_block_3\",\"item_boarderaser\",\"item_stalkerphoto\",\"item_bar\",\"item_block_4\",\"item_driver\",\"item_ingashi\",\"item_block_2\"]");
		// The scene is stored by its name.
		PlayerPrefs.SetString ("CurrentScene", "floor1");
		PlayerPrefs.SetString ("CurrentSource", string.Empty);
		PlayerPrefs.SetInt ("CurrentFloor", 0);
		PlayerPrefs.SetString ("CoinCount", "ucALZ6h&+@");
		PlayerPrefs.SetInt ("CurrentX", 24);
		PlayerPrefs.SetInt ("CurrentY", 4);
		PlayerPrefs.SetString ("CurrentDirection", EDirection.Back.ToString ());
		PlayerPrefs.SetInt ("IsShowMap", 1);
		PlayerPrefs.SetInt ("coin_01_get", 1);
		PlayerPrefs.SetInt ("coin_02_get", 0);
		PlayerPrefs.SetInt ("coin_03_get", 0);
		PlayerPrefs.SetInt ("coin_04_get", 1);
		PlayerPrefs.SetInt ("coin_05_get", 0);
		PlayerPrefs.SetInt ("coin_06_get", 0);
		PlayerPrefs.SetInt ("coin_07_get", 0);
		PlayerPrefs.SetInt ("coin_08_get", 1);
		PlayerPrefs.SetInt ("coin_09_get", 0);
		PlayerPrefs.SetInt ("coin_10_get", 0);
		PlayerPrefs.SetInt ("coin_11_get", 1);
		PlayerPrefs.SetInt ("coin_12_get", 0);
		PlayerPrefs.SetInt ("coin_13_get", 0);
		PlayerPrefs.SetInt ("coin_14_get", 0);
		// These puzzle flags are plain 1s rather than EEventFlagStatus values.
		PlayerPrefs.SetInt ("power_key_in", 1);
		PlayerPrefs.SetInt ("class2f22_box_neji0", 1);
		PlayerPrefs.SetInt ("class2f22_box_neji1", 1);
		PlayerPrefs.SetInt ("class2f22_box_neji2", 1);
		PlayerPrefs.SetInt ("class2f22_box_neji3", 1);
		PlayerPrefs.SetInt ("class2f22_box_clear", 1);
		PlayerPrefs.SetFloat ("class3f24r_white_Alpha", -0.04999995f);
		PlayerPrefs.SetFloat ("artroom_picture_red_Alpha", 0f);
		PlayerPrefs.SetFloat ("artroom_picture_yellow_Alpha", 0f);
		PlayerPrefs.SetFloat ("artroom_picture_blue_Alpha", 0f);
		PlayerPrefs.SetFloat ("artroom_picture_white_Alpha", 0f);
		PlayerPrefs.SetInt ("love_mark_01", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_02", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_03", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_04", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_05", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_06", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_07", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_08", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_09", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_10", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_11", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_12", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_13", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_14", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_15", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_16", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("love_mark_17", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("love_mark_18", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("love_mark_19", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_20", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_FLOOR4_NEWS", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_STAFFROOM_KARUMA", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_INFIRMARY_NOTE", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_CLASS4F13R_LETTER", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_CLASS3F23R_LETTER", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_CLASS2F33R_LETTER", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_CHEMICALSUBROOM_DIARY", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_STAFFROOM_OTOISHI", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_ARTROOM", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_AIAIKASA", 0);
		PlayerPrefs.SetInt ("class4f14r_item_flashlight2", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("floor4_opening", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("floor4_news", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class3f24r_item_boarderaser", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_picture_red", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_picture_yellow", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_picture_blue", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_picture_white", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_note", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_lock_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_lock_open", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("infirmary_item_magnet", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class3f24r_white", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class4f13r_horror", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class4f13r_letter", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class3f23r_horror", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class3f23r_letter", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class2f33r_horror", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class2f33r_letter", (int)EEventFlagStatus.Done);
		// Present here and in Save3 but not in Save1, matching item_block_2 appearing in this
		// inventory list.
		PlayerPrefs.SetInt ("class2f33r_item_block_2", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class2f33_check", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("chemicalroom_lock_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("chemicalroom_lock_open", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("chemicalroom_item_key_desk", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("chemicalsubroom_keyup_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("chemicalsubroom_keyup_open", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("chemicalsubroom_item_key_photoroom", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("chemicalsubroom_note", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("floor1_power_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("floor1_power_open", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("photoroomnopower_item_key_switchboard", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("power_of_photoroom_off", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("staffroom_drawer_close", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("staffroom_drawer_open", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("staffroom_drawer_item_envelope", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("staffroom_drawer_item_driver", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("staffroom_drawer_karuma", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("floor4_item_block1", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_check_picture", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_naomidiary", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_block_3", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_horror_girl", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_box_3308_open", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_box_3308_close", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("entrance_box_3309_open", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("entrance_box_3309_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_box_3318_open", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_box_3318_close", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("entrance_box_3319_open", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("entrance_box_3319_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_photo", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("baby_sound", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("toilet_item_bar", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("toilet_blood_door", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("toilet_blood_toilet", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("toilet_horror_baby", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("toilet_horror_naomi", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("toilet_item_block4", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_ohno", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("check_artroom_scrap", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("photoroom_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("photoroom_open", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("b1_board_01", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("b1_board_02", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("b1_board_03", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("b1_board_04", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class3f22_box", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("item_stalkerphoto_b", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("b1_door_not_looked_photo", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("b1_door_board_group", (int)EEventFlagStatus.Done);
		// Same flush, reload and continue order as Save1.
		PlayerPrefs.Save ();
		GameController.Instance.LoadGameData ();
		GameContinue ();
	}

	/// <summary>
	/// Preset save state after one clear: because DeleteAll removes settings too, it writes
	/// GameClearedCount, the sound, music and vibration switches and LastSaveTime again, then
	/// writes photoroom progress, including a finished pipe puzzle and all twenty love marks done.
	/// </summary>
	public void Save3 ()
	{
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetString ("LastSaveTime", string.Empty);
		PlayerPrefs.SetInt ("GameClearedCount", 1);
		PlayerPrefs.SetInt ("IsHasGameData", 1);
		PlayerPrefs.SetInt ("IsEnableSound", 1);
		PlayerPrefs.SetInt ("IsEnableMusic", 1);
		PlayerPrefs.SetInt ("IsEnableVibration", 1);
		PlayerPrefs.SetInt ("IsFlashLightOn", 1);
		PlayerPrefs.SetString ("ItemControllerCurrentItem", string.Empty);
		// The inventory here adds item_speed and keeps item_block_2, which matches
		// entrance_item_speed being Done below.
		PlayerPrefs.SetString ("ItemControllerItems", "[\"item_cat\",\"item_flashlight2\",\"item_block_1\",\"item_speed\",\"item_boarderaser\",\"item_stalkerphoto\",\"item_magnet\",\"item_block_3\",\"item_bar\",\"item_block_4\",\"item_driver\",\"item_ingashi\",\"item_block_2\"]");
		// Continues in the photoroom scene with an empty source.
		PlayerPrefs.SetString ("CurrentScene", "photoroom");
		PlayerPrefs.SetString ("CurrentSource", string.Empty);
		PlayerPrefs.SetInt ("CurrentFloor", 1);
		PlayerPrefs.SetString ("CoinCount", "bcHLZ6h&+@");
		PlayerPrefs.SetInt ("CurrentX", 24);
		PlayerPrefs.SetInt ("CurrentY", 4);
		PlayerPrefs.SetString ("CurrentDirection", EDirection.Right.ToString ());
		PlayerPrefs.SetInt ("IsShowMap", 1);
		// Pipe puzzle layout as a fixed comma-separated integer list, written as is and paired
		// with PipeGameCompleted = 1.
		PlayerPrefs.SetString ("PipeGameData", "0,0,0,3,0,0,0,0,2,8,7,9,7,8,7,3,0,5,5,5,5,6,13,3,0,6,12,7,12,1,13,0,0,1,5,10,8,1,6,0,0,1,10,12,7,11,7,3,0,7,9,6,9,6,12,0,0,3,0,0,0,0,3,0");
		PlayerPrefs.SetInt ("PipeGameCompleted", 1);
		PlayerPrefs.SetInt ("coin_01_get", 1);
		PlayerPrefs.SetInt ("coin_02_get", 0);
		PlayerPrefs.SetInt ("coin_03_get", 0);
		PlayerPrefs.SetInt ("coin_04_get", 1);
		PlayerPrefs.SetInt ("coin_05_get", 0);
		PlayerPrefs.SetInt ("coin_06_get", 0);
		PlayerPrefs.SetInt ("coin_07_get", 0);
		PlayerPrefs.SetInt ("coin_08_get", 1);
		PlayerPrefs.SetInt ("coin_09_get", 0);
		PlayerPrefs.SetInt ("coin_10_get", 1);
		PlayerPrefs.SetInt ("coin_11_get", 1);
		PlayerPrefs.SetInt ("coin_12_get", 0);
		PlayerPrefs.SetInt ("coin_13_get", 0);
		PlayerPrefs.SetInt ("coin_14_get", 0);
		PlayerPrefs.SetInt ("power_key_in", 1);
		PlayerPrefs.SetInt ("class2f22_box_neji0", 1);
		PlayerPrefs.SetInt ("class2f22_box_neji1", 1);
		PlayerPrefs.SetInt ("class2f22_box_neji2", 1);
		PlayerPrefs.SetInt ("class2f22_box_neji3", 1);
		PlayerPrefs.SetInt ("class2f22_box_clear", 1);
		PlayerPrefs.SetFloat ("class3f24r_white_Alpha", -0.04999995f);
		PlayerPrefs.SetFloat ("artroom_picture_red_Alpha", 0f);
		PlayerPrefs.SetFloat ("artroom_picture_yellow_Alpha", 0f);
		PlayerPrefs.SetFloat ("artroom_picture_blue_Alpha", 0f);
		PlayerPrefs.SetFloat ("artroom_picture_white_Alpha", 0f);
		PlayerPrefs.SetInt ("love_mark_01", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_02", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_03", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_04", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_05", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_06", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_07", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_08", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_09", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_10", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_11", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_12", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_13", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_14", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_15", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_16", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_17", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_18", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_19", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_20", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("LK_SCRAP_FLOOR4_NEWS", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_STAFFROOM_KARUMA", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_INFIRMARY_NOTE", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_CLASS4F13R_LETTER", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_CLASS3F23R_LETTER", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_CLASS2F33R_LETTER", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_CHEMICALSUBROOM_DIARY", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_STAFFROOM_OTOISHI", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_ARTROOM", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_AIAIKASA", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("class4f14r_item_flashlight2", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("floor4_opening", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("floor4_news", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class3f24r_item_boarderaser", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_picture_red", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_picture_yellow", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_picture_blue", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_picture_white", (int)EEventFlagStatus.Done);
		// Left and right infirmary door pairs, each with one side Done and the other End.
		PlayerPrefs.SetInt ("infirmary_l_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_l_open", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("infirmary_r_close", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("infirmary_r_open", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_note", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_lock_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_lock_open", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("infirmary_item_magnet", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class3f24r_white", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class4f13r_horror", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class4f13r_letter", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class3f23r_horror", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class3f23r_letter", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class2f33r_horror", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class2f33r_letter", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class2f33r_item_block_2", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class2f33_check", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("chemicalroom_lock_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("chemicalroom_lock_open", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("chemicalroom_item_key_desk", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("chemicalsubroom_keyup_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("chemicalsubroom_keyup_open", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("chemicalsubroom_item_key_photoroom", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("chemicalsubroom_note", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("floor1_power_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("floor1_power_open", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("photoroomnopower_item_key_switchboard", (int)EEventFlagStatus.Done);
		// The on flag is End and the off flag is a raw 0, the reverse of Save1 and Save2, where
		// the off flag is End.
		PlayerPrefs.SetInt ("power_of_photoroom_on", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("power_of_photoroom_off", 0);
		PlayerPrefs.SetInt ("staffroom_drawer_close", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("staffroom_drawer_open", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("staffroom_drawer_item_envelope", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("staffroom_drawer_item_driver", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("staffroom_drawer_karuma", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("floor4_item_block1", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_check_picture", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_naomidiary", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_block_3", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_horror_girl", (int)EEventFlagStatus.Done);
		// Entrance boxes are written back as untouched, with open as a raw 0 and close as N,
		// except 3318 and 3319, which keep their Done and End pairs.
		PlayerPrefs.SetInt ("entrance_box_2103_open", 0);
		PlayerPrefs.SetInt ("entrance_box_2103_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_2104_open", 0);
		PlayerPrefs.SetInt ("entrance_box_2104_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_2105_open", 0);
		PlayerPrefs.SetInt ("entrance_box_2105_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_2113_open", 0);
		PlayerPrefs.SetInt ("entrance_box_2113_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_2114_open", 0);
		PlayerPrefs.SetInt ("entrance_box_2114_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_2115_open", 0);
		PlayerPrefs.SetInt ("entrance_box_2115_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_3307_open", 0);
		PlayerPrefs.SetInt ("entrance_box_3307_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_3308_open", 0);
		PlayerPrefs.SetInt ("entrance_box_3308_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_3309_open", 0);
		PlayerPrefs.SetInt ("entrance_box_3309_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_3317_open", 0);
		PlayerPrefs.SetInt ("entrance_box_3317_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_3318_open", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_box_3318_close", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("entrance_box_3319_open", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("entrance_box_3319_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_photo", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_item_speed", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("baby_sound", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("toilet_item_bar", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("toilet_blood_door", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("toilet_blood_toilet", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("toilet_horror_baby", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("toilet_horror_naomi", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("toilet_item_block4", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_ohno", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("check_artroom_scrap", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("photoroom_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("photoroom_open", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("class3f22_box", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("item_stalkerphoto_b", (int)EEventFlagStatus.End);
		// Same flush, reload and continue order as the earlier presets.
		PlayerPrefs.Save ();
		GameController.Instance.LoadGameData ();
		GameContinue ();
	}

	/// <summary>
	/// Preset save state like Save3 but entering class3f22r through door2 on floor 2. The
	/// screwdriver is selected, the photoroom key is in the inventory, block 2 is absent, and there
	/// are no power or photoroom flags.
	/// </summary>
	public void Save4 ()
	{
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetString ("LastSaveTime", string.Empty);
		PlayerPrefs.SetInt ("GameClearedCount", 1);
		PlayerPrefs.SetInt ("IsHasGameData", 1);
		PlayerPrefs.SetInt ("IsEnableSound", 1);
		PlayerPrefs.SetInt ("IsEnableMusic", 1);
		PlayerPrefs.SetInt ("IsEnableVibration", 1);
		PlayerPrefs.SetInt ("IsFlashLightOn", 1);
		// The selected item, item_driver, is one of the ids listed in the inventory below.
		PlayerPrefs.SetString ("ItemControllerCurrentItem", "item_driver");
		PlayerPrefs.SetString ("ItemControllerItems", "[\"item_cat\",\"item_flashlight2\",\"item_block_1\",\"item_speed\",\"item_boarderaser\",\"item_stalkerphoto\",\"item_magnet\",\"item_block_3\",\"item_key_photoroom\",\"item_bar\",\"item_block_4\",\"item_driver\",\"item_ingashi\"]");
		PlayerPrefs.SetString ("CurrentScene", "class3f22r");
		// CurrentSource names the entry point that GameContinue passes to LoadScene along with the
		// scene.
		PlayerPrefs.SetString ("CurrentSource", "door2");
		PlayerPrefs.SetInt ("CurrentFloor", 2);
		PlayerPrefs.SetString ("CoinCount", "beHLZ6h&+@");
		PlayerPrefs.SetInt ("CurrentX", 21);
		PlayerPrefs.SetInt ("CurrentY", 3);
		PlayerPrefs.SetString ("CurrentDirection", EDirection.Back.ToString ());
		PlayerPrefs.SetInt ("IsShowMap", 1);
		PlayerPrefs.SetInt ("coin_01_get", 1);
		PlayerPrefs.SetInt ("coin_02_get", 0);
		PlayerPrefs.SetInt ("coin_03_get", 0);
		PlayerPrefs.SetInt ("coin_04_get", 1);
		PlayerPrefs.SetInt ("coin_05_get", 0);
		PlayerPrefs.SetInt ("coin_06_get", 0);
		PlayerPrefs.SetInt ("coin_07_get", 0);
		PlayerPrefs.SetInt ("coin_08_get", 1);
		PlayerPrefs.SetInt ("coin_09_get", 0);
		PlayerPrefs.SetInt ("coin_10_get", 1);
		PlayerPrefs.SetInt ("coin_11_get", 1);
		PlayerPrefs.SetInt ("coin_12_get", 0);
		PlayerPrefs.SetInt ("coin_13_get", 0);
		PlayerPrefs.SetInt ("coin_14_get", 0);
		PlayerPrefs.SetInt ("class2f22_box_neji0", 1);
		PlayerPrefs.SetInt ("class2f22_box_neji1", 1);
		PlayerPrefs.SetInt ("class2f22_box_neji2", 1);
		PlayerPrefs.SetInt ("class2f22_box_neji3", 1);
		// No class2f22_box_clear key is written here, though all four screw flags are set.
		PlayerPrefs.SetFloat ("class3f24r_white_Alpha", -0.04999995f);
		PlayerPrefs.SetFloat ("artroom_picture_red_Alpha", 0f);
		PlayerPrefs.SetFloat ("artroom_picture_yellow_Alpha", 0f);
		PlayerPrefs.SetFloat ("artroom_picture_blue_Alpha", 0f);
		PlayerPrefs.SetFloat ("artroom_picture_white_Alpha", 0f);
		PlayerPrefs.SetInt ("love_mark_01", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_02", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_03", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_04", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_05", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_06", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_07", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_08", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_09", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_10", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_11", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_12", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_13", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_14", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_15", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_16", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_17", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_18", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_19", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_20", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("LK_SCRAP_FLOOR4_NEWS", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_STAFFROOM_KARUMA", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_INFIRMARY_NOTE", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_CLASS4F13R_LETTER", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_CLASS3F23R_LETTER", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_CLASS2F33R_LETTER", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_CHEMICALSUBROOM_DIARY", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_STAFFROOM_OTOISHI", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_ARTROOM", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("LK_SCRAP_AIAIKASA", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("class4f14r_item_flashlight2", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("floor4_opening", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("floor4_news", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class3f24r_item_boarderaser", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_picture_red", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_picture_yellow", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_picture_blue", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_picture_white", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_l_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_l_open", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("infirmary_r_close", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("infirmary_r_open", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_note", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_lock_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_lock_open", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("infirmary_item_magnet", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class3f24r_white", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class4f13r_horror", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class4f13r_letter", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class3f23r_horror", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class3f23r_letter", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class2f33r_horror", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class2f33r_letter", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class2f33_check", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("chemicalroom_lock_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("chemicalroom_lock_open", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("chemicalroom_item_key_desk", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("chemicalsubroom_keyup_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("chemicalsubroom_keyup_open", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("chemicalsubroom_item_key_photoroom", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("chemicalsubroom_note", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("staffroom_drawer_close", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("staffroom_drawer_open", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("staffroom_drawer_item_envelope", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("staffroom_drawer_item_driver", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("staffroom_drawer_karuma", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("floor4_item_block1", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_check_picture", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("artroom_naomidiary", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_block_3", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("infirmary_horror_girl", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_box_2103_open", 0);
		PlayerPrefs.SetInt ("entrance_box_2103_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_2104_open", 0);
		PlayerPrefs.SetInt ("entrance_box_2104_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_2105_open", 0);
		PlayerPrefs.SetInt ("entrance_box_2105_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_2113_open", 0);
		PlayerPrefs.SetInt ("entrance_box_2113_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_2114_open", 0);
		PlayerPrefs.SetInt ("entrance_box_2114_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_2115_open", 0);
		PlayerPrefs.SetInt ("entrance_box_2115_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_3307_open", 0);
		PlayerPrefs.SetInt ("entrance_box_3307_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_3308_open", 0);
		PlayerPrefs.SetInt ("entrance_box_3308_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_3309_open", 0);
		PlayerPrefs.SetInt ("entrance_box_3309_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_3317_open", 0);
		PlayerPrefs.SetInt ("entrance_box_3317_close", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("entrance_box_3318_open", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_box_3318_close", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("entrance_box_3319_open", (int)EEventFlagStatus.End);
		PlayerPrefs.SetInt ("entrance_box_3319_close", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_photo", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_item_speed", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("baby_sound", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("toilet_item_bar", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("toilet_blood_door", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("toilet_blood_toilet", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("toilet_horror_baby", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("toilet_horror_naomi", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("toilet_item_block4", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("entrance_ohno", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("check_artroom_scrap", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("class3f22_box", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("item_stalkerphoto_b", (int)EEventFlagStatus.End);
		// Same flush, reload and continue order as the earlier presets.
		PlayerPrefs.Save ();
		GameController.Instance.LoadGameData ();
		GameContinue ();
	}

	/// <summary>
	/// Smallest preset: after a clear, only the flashlight and cat items, entering class4f14r
	/// through door1. It writes no CurrentFloor, position or direction keys, so those are left to
	/// whatever the readers fall back to for missing keys.
	/// </summary>
	public void Save5 ()
	{
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetString ("LastSaveTime", string.Empty);
		PlayerPrefs.SetInt ("GameClearedCount", 1);
		PlayerPrefs.SetInt ("IsHasGameData", 1);
		PlayerPrefs.SetInt ("IsEnableSound", 1);
		PlayerPrefs.SetInt ("IsEnableMusic", 1);
		PlayerPrefs.SetInt ("IsEnableVibration", 1);
		PlayerPrefs.SetInt ("IsFlashLightOn", 1);
		PlayerPrefs.SetString ("ItemControllerCurrentItem", string.Empty);
		PlayerPrefs.SetString ("ItemControllerItems", "[\"item_cat\",\"item_flashlight2\"]");
		PlayerPrefs.SetString ("CurrentScene", "class4f14r");
		PlayerPrefs.SetString ("CurrentSource", "door1");
		// Coin flags match Save1 except coin_10, which matches Save1's 0.
		PlayerPrefs.SetString ("CoinCount", "uwHLZ6h&+@");
		PlayerPrefs.SetInt ("coin_01_get", 1);
		PlayerPrefs.SetInt ("coin_02_get", 0);
		PlayerPrefs.SetInt ("coin_03_get", 0);
		PlayerPrefs.SetInt ("coin_04_get", 1);
		PlayerPrefs.SetInt ("coin_05_get", 0);
		PlayerPrefs.SetInt ("coin_06_get", 0);
		PlayerPrefs.SetInt ("coin_07_get", 0);
		PlayerPrefs.SetInt ("coin_08_get", 1);
		PlayerPrefs.SetInt ("coin_09_get", 0);
		PlayerPrefs.SetInt ("coin_10_get", 0);
		PlayerPrefs.SetInt ("coin_11_get", 1);
		PlayerPrefs.SetInt ("coin_12_get", 0);
		PlayerPrefs.SetInt ("coin_13_get", 0);
		PlayerPrefs.SetInt ("coin_14_get", 0);
		PlayerPrefs.SetInt ("love_mark_01", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_02", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_03", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_04", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_05", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_06", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_07", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_08", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_09", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_10", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_11", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_12", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_13", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_14", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_15", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_16", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("love_mark_17", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("love_mark_18", (int)EEventFlagStatus.N);
		PlayerPrefs.SetInt ("love_mark_19", (int)EEventFlagStatus.Done);
		PlayerPrefs.SetInt ("love_mark_20", (int)EEventFlagStatus.Done);
		// Of the scrap and progress flags, only this one and the flashlight pickup are written.
		PlayerPrefs.SetInt ("LK_SCRAP_AIAIKASA", 0);
		PlayerPrefs.SetInt ("class4f14r_item_flashlight2", (int)EEventFlagStatus.Done);
		PlayerPrefs.Save ();
		GameController.Instance.LoadGameData ();
		// Same flush, reload and continue order as the other presets.
		GameContinue ();
	}

	/// <summary>
	/// Adds 10 coins through PlayerDatas; how it is stored is decided there.
	/// </summary>
	public void AddCoin10 ()
	{
		PlayerDatas.Instance.AddCoin (10);
	}

	/// <summary>
	/// Deletes every PlayerPrefs key and flushes. Nothing in memory is reloaded and no label is
	/// refreshed, so the panel keeps showing old values until OnEnable runs again.
	/// </summary>
	public void ResetAll ()
	{
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Counts taps on a hidden trigger. Taps 1 to 10 do nothing; on tap 11 the count reaches 11,
	/// which is greater than 10, so the save-data panel opens, and every later tap opens it again
	/// because the count is never lowered here.
	/// </summary>
	public void ShowSave ()
	{
		this.CurrentShowSave++;
		if (this.CurrentShowSave > 10) {
			Singleton<GUIGroup>.Instance.ShowSaveDataPanel ();
		}
	}

	/// <summary>
	/// Logs completion: every ECEventFlags name starting with "clear_" is counted in the total, and
	/// it counts as cleared when FlagManager reports status 2. Each flag's status is logged, then
	/// the summary. For example, 4 such flags with 3 at status 2 log "3/ 4", since whole-number
	/// floats print without decimals.
	/// </summary>
	public void PrintCompleteRate ()
	{
		// Works from enum member names, so a flag only counts if its name in ECEventFlags starts
		// with the "clear_" prefix.
		var flags = Enum.GetNames (typeof(ECEventFlags));
		var total = 0f;
		var cleared = 0f;
		var s = "CompleteRate\n";
		for (int i = 0; i < flags.Length; i++) {
			var f = flags [i];
			if (f.StartsWith ("clear_")) {
				total++;
				// GetFlagStatus is asked up to three times per flag, once for this test and twice
				// more for the text below.
				if (FlagManager.Instance.GetFlagStatus (f) == EventFlagStatus.Normal) {
					cleared++;
				}
				s += flags [i] + ":" + FlagManager.Instance.GetFlagStatus (f) + "\n";
				Debug.Log (flags [i] + ":" + FlagManager.Instance.GetFlagStatus (f) + "\n");
			}
		}
		// With no "clear_" flags both counts stay 0, and the summary reads "0/ 0" with no division
		// taking place.
		s += cleared + "/ " + total;
		Debug.Log (cleared + "/ " + total);
	}
}
