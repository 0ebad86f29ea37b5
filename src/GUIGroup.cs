/*
 * Central UI hub kept as a singleton: it holds the screen panels, opens them on request, answers
 * input-blocking queries and runs a full-screen black fade. Reusable panels are scene references
 * that are only shown, while item detail, phone, attention, opening and ending panels are
 * instantiated fresh on each call. The automatic fade is an iTween chain that hands callbacks
 * along as onstart and oncomplete parameters: fade to black, run the caller's action while the
 * screen is black, fade back, then clear IsFadeing and hide the sprite. IsFadeing feeds IsHintedUI
 * and IsHintedUIButton, so input counts as consumed while a fade runs.
 */
using UnityEngine;
using System;

public class GUIGroup : Singleton<GUIGroup>
{
    public tk2dBaseSprite FadeSprite;

    /// <summary>
    /// Set by the three-argument Fade and cleared only in OnFadeOutCompleted.
    /// </summary>
    public bool IsFadeing;
    /// <summary>
    /// Full duration of the automatic Fade; half is spent fading to black and half fading back.
    /// </summary>
    public float FadeTime;

    public StartupPanel Startup;
    public HUDPanel HUD;
    public BagPanel Bag;
    public TextPanel Text;
    public MapPanel Map;
    public ShopPanel Shop;
    public HintPanel Hint;
    public ScrapPanel Scrap;
    public ScrapDetailPanel ScrapDetail;
    public DetailPanel Detail;
    public SettingPanel Setting;
    public TitlePanel Title;
    public MarkPanel Mark;
    public SaveDataPanel SaveData;
    public AttentionPanel AttentionPanelPrefab;
    public OpeningPanel OpeningPanelPrefab;
    public EndingPanel EndingPanelPrefab;
    public ItemDetailPanel ItemDetailPanelPrefab;
    public PhonePanel PhonePanelPerfab;
    /// <summary>
    /// Panel objects whose active state IsSubShowed and IsSubShowed2 inspect.
    /// </summary>
    public GameObject[] SubPanels;

    public GameObject Advertisment;

    /// <summary>
    /// Parent for per-call dialogs; childCount includes inactive children, so a dialog keeps
    /// IsSubShowed true until it is destroyed, not just hidden.
    /// </summary>
    public Transform DialogParent;

    public void ShowItemPanel(string item)
    {
        // A new instance per call, placed at z -100 under DialogParent so it counts as an open
        // dialog.
        var d = Instantiate(ItemDetailPanelPrefab);

        d.transform.SetParent(DialogParent);
        d.transform.localPosition = Vector3.back * 100;
        d.Show(item);
    }

    public void ShowTitlePanel(string title)
    {
        // Key is LK_RN_ plus the upper-cased name with (CLONE) removed; upper-casing first lets a
        // Unity clone suffix match, e.g. Cave(Clone) becomes LK_RN_CAVE.
        Title.Title.text = Localize.Format("LK_RN_" + title.ToUpper().Replace("(CLONE)", string.Empty));

        Title.Show();
    }

    public void ShowMarkPanel()
    {
        Mark.Show();
    }

    public void ShowSaveDataPanel()
    {
        SaveData.Show();
    }

    public void ShowScrapDetailPanel(string item)
    {
        // Linear search for the first scrap with a matching ID; if none matches, no panel opens.
        foreach (var s in MasterDatas.Scraps)
        {
            if (s.ID == item)
            {
                ScrapDetail.Show(s);
                return;
            }
        }
    }

    public void ShowPhonePanel(ECPhoneEvent phoneEvent)
    {
        var pe = Instantiate(PhonePanelPerfab);
        // phoneEvent is set before Show so the panel has its event when it opens.
        pe.phoneEvent = phoneEvent;
        pe.transform.SetParent(DialogParent);
        pe.transform.localPosition = Vector3.back * 500;
        pe.Show();
    }

    public void ShowAttentionPanel()
    {
        var p = Instantiate(AttentionPanelPrefab);

        // Attention, opening and ending panels go under this object rather than DialogParent, so
        // IsSubShowed does not count them.
        p.transform.SetParent(transform);
        p.transform.localPosition = Vector3.back * 500;
        p.Show();
    }

    public void ShowOpeningPanel()
    {
        var p = Instantiate(OpeningPanelPrefab);

        p.transform.SetParent(transform);
        p.transform.localPosition = Vector3.back * 500;
        p.Show();

    }

    public void ShowEndingPanel(int number)
    {
        var p = Instantiate(EndingPanelPrefab);

        p.transform.SetParent(transform);
        p.transform.localPosition = Vector3.back * 500;
        p.Show(number);
    }

    public void ShowStartupPanel()
    {
        // The HUD is hidden while the startup panel is up.
        HUD.gameObject.SetActive(false);
        Startup.Show();
    }

    public void ShowDetailPanel(ECDetailEventData dataPrefab)
    {
        Detail.Show(dataPrefab);
    }

    public void ShowHintPanel()
    {
        Hint.Show();
    }

    public void ShowShopPanel()
    {
        Shop.Show();
    }

    public void ShowBagPanel()
    {
        Bag.Show();
    }

    public void ShowMapPanel()
    {
        Map.Show();
    }

    public void ShowScrapPanel()
    {
        Scrap.Show();
    }

    public void ShowSettingPanel(bool isTitle)
    {
        // The go-to-title button is shown only when the panel is not opened from the title screen.
        Setting.GoTitleButton.SetActive(!isTitle);

        Setting.Show();
    }

    /// <summary>
    /// True when any sub panel is active or DialogParent has at least one child.
    /// </summary>
    public bool IsSubShowed
    {
        get
        {
            for (var i = 0; i < SubPanels.Length; i++)
            {
                if (SubPanels[i].activeInHierarchy)
                {
                    return true;
                }
            }

            if (DialogParent.childCount == 0)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Same test as IsSubShowed, but an active Detail panel alone does not count.
    /// </summary>
    public bool IsSubShowed2
    {
        get
        {
            for (var i = 0; i < SubPanels.Length; i++)
            {
                if (SubPanels[i].activeInHierarchy)
                {
                    if (SubPanels[i] == Detail.gameObject)
                    {
                        continue;
                    }

                    return true;
                }
            }

            if (DialogParent.childCount == 0)
            {
                return false;
            }

            return true;
        }
    }

    public bool IsHintedUI
    {
        get
        {
            // Converts the pointer to UI-camera world space and casts a zero-direction ray, which
            // acts as a point test for any 2D collider under the pointer.
            var p = (Vector2)GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);
            var hit = Physics2D.Raycast(p, Vector3.zero);
            if (hit.collider != null)
            {
                return true;
            }

            // With no collider hit, the pointer still counts as over UI while a fade is running.
            return IsFadeing;
        }
    }

    public bool IsHintedUIButton
    {
        get
        {
            var p = (Vector2)GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);
            var hit = Physics2D.Raycast(p, Vector3.zero);
            if (hit.collider != null)
            {
                // Only colliders carrying a Button count, unlike IsHintedUI which accepts any
                // collider.
                var button = hit.collider.GetComponent<Button>();
                if (button != null)
                {
                    return true;
                }
            }

            return IsFadeing;
        }
    }

    protected override void Initialize()
    {
        base.Initialize();

        // The fade sprite starts hidden; each fade method re-enables it.
        FadeSprite.gameObject.SetActive(false);
    }

    public void Fade(Action onFadeInComplete)
    {
        Fade(onFadeInComplete, 0);
    }

    public void Fade(Action onFadeInComplete, float delay)
    {
        // The no-op fade-out callback lets OnFadeOutCompleted finish without a caller action.
        Fade(onFadeInComplete, () => { }, delay);
    }

    public void Fade(Action onFadeInComplete, Action onFadeOutComplete, float delay)
    {
        // Only this entry point raises IsFadeing; the plain FadeIn and FadeOut overloads leave it
        // as it is.
        IsFadeing = true;
        FadeIn(onFadeInComplete, onFadeOutComplete, delay);
    }

    /// <summary>
    /// Fades to black over fadeTime with no callback; the sprite stays active and black afterward.
    /// </summary>
    public void FadeIn(float fadeTime)
    {
        FadeSprite.color = new Color(0, 0, 0, 0);
        FadeSprite.gameObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", new Color(0, 0, 0, 0),
            "to", Color.black,
            "onupdate", "FadeColorUpdate",
            "time", fadeTime,
            "easetype", iTween.EaseType.linear,
            "ignoretimescale", false));
    }

    /// <summary>
    /// Fades from black to clear over fadeTime; the sprite is left active at zero alpha.
    /// </summary>
    public void FadeOut(float fadeTime)
    {
        FadeSprite.color = Color.black;
        FadeSprite.gameObject.SetActive(true);

        iTween.ValueTo(gameObject, iTween.Hash(
            "from", Color.black,
            "to", new Color(0, 0, 0, 0),
            "onupdate", "FadeColorUpdate",
            "time", fadeTime,
            "easetype", iTween.EaseType.linear,
            "ignoretimescale", false));
    }

    // 페이드인과 완료 콜백을 지정.
    // 자동 페이드 아웃 X
    public void FadeIn(float time, Action callback)
    {
        FadeSprite.color = new Color(0, 0, 0, 0);
        FadeSprite.gameObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", new Color(0, 0, 0, 0),
            "to", Color.black,
            "onupdate", "FadeColorUpdate",
            "oncomplete", "OnFadeInCompleted2",
            "oncompleteparams", callback,
            "time", time,
            "easetype", iTween.EaseType.linear,
            "ignoretimescale", false));
    }

    /// <summary>
    /// iTween delivers oncompleteparams as object, so it is cast back to Action; a null callback is
    /// skipped.
    /// </summary>
    void OnFadeInCompleted2(object callback)
    {
        var t = (Action)callback;
        if (t != null)
        {
            t();
        }
    }

    /// <summary>
    /// First half of Fade: the three values travel in one object array because iTween passes a
    /// single oncompleteparams value.
    /// </summary>
    void FadeIn(Action callback, Action callback2, float delay)
    {
        FadeSprite.color = new Color(0, 0, 0, 0);
        FadeSprite.gameObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", new Color(0, 0, 0, 0),
            "to", Color.black,
            "onupdate", "FadeColorUpdate",
            "oncomplete", "OnFadeInCompleted",
            "oncompleteparams", new object[] { callback, callback2, delay },
            "time", FadeTime / 2,
            "easetype", iTween.EaseType.linear,
            "ignoretimescale", false));
    }

    /// <summary>
    /// Unpacks the array in the order FadeIn built it: fade-in action, fade-out action, delay.
    /// </summary>
    void OnFadeInCompleted(object[] callbacks)
    {
        var t1 = (Action)callbacks[0];
        var t2 = (Action)callbacks[1];
        var d = (float)callbacks[2];
        AutoFadeOut(t1, t2, d);
    }

    /// <summary>
    /// Second half of Fade: after delay seconds onstart runs callback1 while the screen is still
    /// black, then the sprite fades out over FadeTime / 2 and OnFadeOutCompleted runs callback2.
    /// With FadeTime 1 and delay 0.5 the screen is black at 0.5 s, callback1 runs at 1 s and the
    /// fade ends at 1.5 s.
    /// </summary>
    void AutoFadeOut(Action callback1, Action callback2, float delay)
    {
        FadeSprite.color = Color.black;
        FadeSprite.gameObject.SetActive(true);

        iTween.ValueTo(gameObject, iTween.Hash(
            "from", Color.black,
            "to", new Color(0, 0, 0, 0),
            "delay", delay,
            "onstart", "OnAutoFadeOutStart",
            "onstartparams", callback1,
            "onupdate", "FadeColorUpdate",
            "oncomplete", "OnFadeOutCompleted",
            "oncompleteparams", callback2,
            "time", FadeTime / 2,
            "easetype", iTween.EaseType.linear,
            "ignoretimescale", false));
    }

    void OnAutoFadeOutStart(object callback)
    {
        var t1 = (Action)callback;
        if (t1 != null)
        {
            t1();
        }
    }

    /// <summary>
    /// Fades from black to clear over time, then OnFadeOutCompleted clears IsFadeing, hides the
    /// sprite and invokes callback.
    /// </summary>
    public void FadeOut(Action callback, float time)
    {
        FadeSprite.color = Color.black;
        FadeSprite.gameObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", Color.black,
            "to", new Color(0, 0, 0, 0),
            "onupdate", "FadeColorUpdate",
            "oncomplete", "OnFadeOutCompleted",
            "oncompleteparams", callback,
            "time", time,
            "easetype", iTween.EaseType.linear,
            "ignoretimescale", false));
    }

    void OnFadeOutCompleted(Action callback)
    {
        // Shared end of Fade and FadeOut(callback, time); the sprite is hidden before the callback
        // runs.
        IsFadeing = false;

        FadeSprite.gameObject.SetActive(false);

        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Receives every interpolated color from the ValueTo tweens above.
    /// </summary>
    void FadeColorUpdate(Color color)
    {
        FadeSprite.color = color;
    }
}
