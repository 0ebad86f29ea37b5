/*
 * Plays one of four numbered endings. Show sets the cleared-ending flag, the credit text and the
 * background, places the credit scroll below view and moves it up with iTween. Endings 2 and 3
 * first run a timed intro coroutine, and only then start the music and the scroll. Every scroll
 * calls OnScrollCompleted when it reaches y 0. The back button then leads to GoTitle, which
 * records the clear and opens the startup panel, or, after ending 3, to GoJusou, which plays
 * closing text and opens JusouDialog.
 */
using UnityEngine;
using System;
using System.Collections;

public class EndingPanel : Panel
{
    public tk2dTextMesh ScrollText;
    public tk2dTextMesh CompleteRate;
    public GameObject ScrollArea;
    public GameObject Background1;
    public GameObject Background2;
    public tk2dBaseSprite Background1Fade;
    public tk2dBaseSprite Background2Fade;
    public tk2dTextMesh ButtonText;
    public Button BackButton;
    public GameObject FireObject;

    public AudioSource BGMPlayer;

    public MeshRenderer JusouBackground;
    public GameObject JusouDialog;

    protected override void OnEscape()
    {
    }

    /// <summary>
    /// Numbers 1 and 4 start scrolling at once and fall through to the shared rate text and Show at
    /// the end. Numbers 2 and 3 return early, and their coroutine calls Show after the intro. Any
    /// other number only resets the panel and shows it, with no flag and no scroll.
    /// </summary>
    public void Show(int number)
    {
        // Reset on every call, because only ending 3 changes Method below and both backgrounds
        // start hidden.
        BackButton.Method = "GoTitle";
        Background1.gameObject.SetActive(false);
        Background2.gameObject.SetActive(false);
        ButtonText.text = Localize.Format(Strings.LK_TITLE);
        GameManager.Sound.StopBGM();
        GameManager.Sound.StopSE();

        if(number == 1)
        {
            FlagManager.Instance.SetFlagStatus(ECEventFlags.clear_bad_end1, EventFlagStatus.Normal);
            ScrollText.text = Localize.Format(Strings.LK_BADENDROLL1);
            // The scroll starts one text height plus 800 units below its resting y of 0. At the
            // tween speed of 70, a text 2000 units tall starts at -2800 and takes 40 seconds to
            // reach 0.
            ScrollArea.transform.SetLocalY(-ScrollText.GetEstimatedMeshBoundsForString(ScrollText.text).size.y - 800);

            // Music is loaded from Resources only when the player allows it; the scroll runs
            // either way.
            if (PlayerDatas.Instance.IsEnableMusic)
            {
                BGMPlayer.clip = Resources.Load<AudioClip>("bgm/" + Musics.bgm_badending);
                BGMPlayer.Play();
            }

            // A linear climb at a fixed speed, so longer credits scroll for longer, not faster.
            iTween.MoveTo(ScrollArea, iTween.Hash(
            "y", 0,
            "islocal", true,
            "speed", 70,
            "easetype", iTween.EaseType.linear,
            "oncomplete", "OnScrollCompleted",
            "oncompletetarget", gameObject
            ));
        }
        else if(number == 2)
        {
            FlagManager.Instance.SetFlagStatus(ECEventFlags.clear_bad_end2, EventFlagStatus.Normal);
            // Opaque black cover that the coroutine fades out, so the scene appears only after the
            // intro text.
            Background1Fade.color = new Color(0,0,0,1);
            ScrollArea.gameObject.SetActive(false);
            ScrollText.text = Localize.Format(Strings.LK_GOODENDROLL);
            Background1.gameObject.SetActive(true);
            ScrollArea.transform.SetLocalY(-ScrollText.GetEstimatedMeshBoundsForString(ScrollText.text).size.y - 800);
            // Activated here because a coroutine cannot start on an inactive GameObject, and Show
            // is deferred until the intro ends.
            gameObject.SetActive(true);

            StartCoroutine(ShowEnding2Coroutine());
            CompleteRate.text = Localize.Format(Strings.LK_COMPLETED_RATE, GameController.Instance.GetCompleteRate());

            return;
        }
        else if(number == 3)
        {
            FlagManager.Instance.SetFlagStatus(ECEventFlags.clear_good_end, EventFlagStatus.Normal);
            Background2Fade.color = new Color(0,0,0,1);
            // After this ending the back button's Method names GoJusou instead of GoTitle.
            BackButton.Method = "GoJusou";
            ScrollText.text = Localize.Format(Strings.LK_GOODENDROLL2);
            Background2.gameObject.SetActive(true);
            ScrollArea.transform.SetLocalY(-ScrollText.GetEstimatedMeshBoundsForString(ScrollText.text).size.y - 800);
            ScrollArea.gameObject.SetActive(false);            
            gameObject.SetActive(true);

            StartCoroutine(ShowEnding3Coroutine());
            CompleteRate.text = Localize.Format(Strings.LK_COMPLETED_RATE, GameController.Instance.GetCompleteRate());
            return;
        }
        else if(number == 4)
        {
            FlagManager.Instance.SetFlagStatus(ECEventFlags.clear_secret_end, EventFlagStatus.Normal);
            ScrollText.text = Localize.Format(Strings.LK_SECRETENDROLL);
            ScrollArea.transform.SetLocalY(-ScrollText.GetEstimatedMeshBoundsForString(ScrollText.text).size.y - 800);
            if (PlayerDatas.Instance.IsEnableMusic)
            {
                BGMPlayer.clip = Resources.Load<AudioClip>("bgm/" + Musics.bgm_badending);
                BGMPlayer.Play();
            }

            iTween.MoveTo(ScrollArea, iTween.Hash(
            "y", 0,
            "islocal", true,
            "speed", 70,
            "easetype", iTween.EaseType.linear,
            "oncomplete", "OnScrollCompleted",
            "oncompletetarget", gameObject
            ));
        }

        CompleteRate.text = Localize.Format(Strings.LK_COMPLETED_RATE, GameController.Instance.GetCompleteRate());

        Show();
    }

    /// <summary>
    /// Intro for ending 2: wait 3 s, post a text event, wait 5 s, fade the cover to clear over 2 s,
    /// then start the music, the scroll and Show, about 10 s after the call.
    /// </summary>
    private IEnumerator ShowEnding2Coroutine()
    {
        yield return new WaitForSeconds(3);
        NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_B1_END_B_CHOICE_A_11);
        yield return new WaitForSeconds(5);
        Background1Fade.ColorTo(new Color(0,0,0,0), 2);
        yield return new WaitForSeconds(2);

        if (PlayerDatas.Instance.IsEnableMusic)
        {
            BGMPlayer.clip = Resources.Load<AudioClip>("bgm/" + Musics.bgm_badending);
            BGMPlayer.Play();
        }

        iTween.MoveTo(ScrollArea, iTween.Hash(
        "y", 0,
        "islocal", true,
        "speed", 70,
        "easetype", iTween.EaseType.linear,
        "oncomplete", "OnScrollCompleted",
        "oncompletetarget", gameObject
        ));
        ScrollArea.gameObject.SetActive(true);
        Show();
    }

    /// <summary>
    /// Intro for ending 3, about 26 s long: two text events, two match strikes, a fire sound, and
    /// the cover fading to clear and back to 80% black so the credits read over a dimmed scene. It
    /// then starts the ending track, the scroll and Show.
    /// </summary>
    private IEnumerator ShowEnding3Coroutine()
    {
        NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_B1_END_B_CHOICE_B_04);
        yield return new WaitForSeconds(5);
        NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_B1_END_B_CHOICE_B_05);
        yield return new WaitForSeconds(7);
        for(int i=0;i<2;i++)
        {
             GameManager.Sound.PlaySE(Sounds.se_match);
             // Each fire effect sits 50 units along negative z under this panel and is destroyed
             // after 2 s, so the two strikes, a second apart, overlap for one second.
             GameObject go = GameManager.Instantiate(FireObject);
             go.transform.SetParent(transform);
             go.transform.localPosition = Vector3.back * 50;
             Destroy(go, 2);
             yield return new WaitForSeconds(1);
        }
        yield return new WaitForSeconds(2);
        GameManager.Sound.PlaySE(Sounds.se_firestarter);
        yield return new WaitForSeconds(5);
        Background2Fade.ColorTo(new Color(0,0,0,0),2);
        yield return new WaitForSeconds(3);
        Background2Fade.ColorTo(new Color(0,0,0,0.8f),2);
        yield return new WaitForSeconds(2);

        if (PlayerDatas.Instance.IsEnableMusic)
        {
            BGMPlayer.clip = Resources.Load<AudioClip>("bgm/" + Musics.bgm_ending);
            BGMPlayer.Play();
        }
        
        ScrollArea.gameObject.SetActive(true);
        iTween.MoveTo(ScrollArea, iTween.Hash(
        "y", 0,
        "islocal", true,
        "speed", 70,
        "easetype", iTween.EaseType.linear,
        "oncomplete", "OnScrollCompleted",
        "oncompletetarget", gameObject
        ));
        Show();
    }
          
    private void OnScrollCompleted()
    {
        GameController.Instance.UnLock();
    }

    public void GoTitle()
    {
        BGMPlayer.Stop();
        Singleton<GUIGroup>.Instance.Fade(delegate()
        {
            // Destroy takes effect at the end of the frame, so the remaining lines of this
            // callback still run.
            Destroy(gameObject);            
            // The raised clear count unlocks hints in HintPanel whose scene prefix is at or below
            // it.
            PlayerDatas.Instance.GameClearedCount++;
            PlayerDatas.Instance.IsGameCleared = true;
            Singleton<GUIGroup>.Instance.Startup.IsShowReview = true;
            Singleton<GUIGroup>.Instance.ShowStartupPanel();
        });
    }

    /// <summary>
    /// Runs after ending 3: once the fade hides the backgrounds and the scroll, GoJusouCoroutine
    /// posts two text events over about 12 s and then activates JusouDialog.
    /// </summary>
    public void GoJusou()
    {
        BGMPlayer.Stop();
        Singleton<GUIGroup>.Instance.Fade(delegate()
        {
            Background1.gameObject.SetActive(false);
            Background2.gameObject.SetActive(false);
            ScrollArea.gameObject.SetActive(false);
            StartCoroutine(GoJusouCoroutine());
        });
    }

    private IEnumerator GoJusouCoroutine()
    {
        yield return new WaitForSeconds(2);
        NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_B1_END_B_LAST_01);
        yield return new WaitForSeconds(4);

        // Alpha is set to 0 before activation so the background does not flash at full tint before
        // the 2 s fade to 0.1.
        JusouBackground.SetColor("_TintColor", new Color(1, 1, 1, 0));
        JusouBackground.gameObject.SetActive(true);
        JusouBackground.ColorTo("_TintColor", new Color(1, 1, 1, 0.1f), 2);

        yield return new WaitForSeconds(2);
        NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_B1_END_B_LAST_02);
        yield return new WaitForSeconds(4);
        JusouDialog.gameObject.SetActive(true);
    }

    /// <summary>
    /// GoJusou1 and GoJusou2 each hand a fixed link to the platform to open outside the game.
    /// </summary>
    public void GoJusou1()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.horror");
    }

    public void GoJusou2()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.horror2");
    }

    public void Share()
    {
        // Sends the localized clear message with the completion rate, plus the bundled share image
        // encoded as JPEG and then as Base64.
        ShareService.Instance.ShowShareView(Localize.Format(Strings.LK_SHARE_MESSAGE_CLEAR, GameController.Instance.GetCompleteRate()),
        Convert.ToBase64String(Resources.Load<Texture2D>("share_image").EncodeToJPG()));
    }
}
