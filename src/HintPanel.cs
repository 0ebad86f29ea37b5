/*
 * Lists the hints the player may see and shows one hint's localized title and content. Opening
 * HintPanel rebuilds the scroll list from MasterDatas.Hints, then marks newly unlocked hints as
 * seen and hides the HUD's new-hint icon. Each frame it also mirrors the video-reward cooldown on
 * its free-coin button, which calls the HUD's Movie.
 */
using UnityEngine;
using System;

public class HintDetailPanel : Panel
{
    public tk2dTextMesh Title;
    public tk2dTextMesh Content;

    public void Show(HintData data)
    {
        // Keys are the hint id plus "_TITLE" and "_CONTENT".
        Title.text = Localize.Format(data.HintID + "_TITLE");
        Content.text = Localize.Format(data.HintID + "_CONTENT");
        Show();
    }
}

public class HintPanel : Panel
{
    public Transform HintParent;
    public HintItem HintItemPrefab;    
    public tk2dTextMesh CoinLabel;
    public HintDetailPanel Detail;
    public tk2dTextMesh MovieLabel;
    public tk2dBaseSprite MovieButton;
    public tk2dBaseSprite MovieIcon;
    public tk2dUIScrollableArea ScrollableArea;

    protected override void OnEscape()
    {
        // Closes only when no detail panel, shop or dialog is open on top.
        if (!Detail.gameObject.activeInHierarchy && !Singleton<GUIGroup>.Instance.Shop.gameObject.activeInHierarchy && Singleton<GUIGroup>.Instance.DialogParent.childCount == 0)
        {
            base.OnEscape();
        }
    }

    protected override void OnPanelShowing()
    {
        base.OnPanelShowing();
        HintParent.Clear();
        int index = 0;
        foreach (var data in MasterDatas.Hints)
        {
            // A hint is listed when it has no flag, or its flag is Normal (new) or Hidden (seen).
            if (string.IsNullOrEmpty(data.Flag) || FlagManager.Instance.GetFlagStatus(data.Flag) == EventFlagStatus.Normal || FlagManager.Instance.GetFlagStatus(data.Flag) == EventFlagStatus.Hidden)
            {
                string[] scene = data.Scene.Split('_');
                // A scene containing an underscore has a numeric prefix giving the clears needed.
                // "2_x" stays hidden until GameClearedCount reaches 2, and a non-numeric prefix
                // makes Convert.ToInt32 throw.
                if (scene.Length > 1)
                {
                    if (Convert.ToInt32(scene[0]) > PlayerDatas.Instance.GameClearedCount)
                    {
                        continue;
                    }
                }

                HintItem hintItem = GameManager.Instantiate(HintItemPrefab);
                hintItem.transform.parent = HintParent;
                hintItem.Initialize(data);
                // Rows stack downward 100 units apart and the content length matches them, so 5
                // hints give a length of 500.
                hintItem.transform.localPosition = new Vector3(0, index * -100);
                index++;
            }
        }        

        ScrollableArea.ContentLength = index * 100;

        // Runs after the list is built, demoting new hints to Hidden so they stay listed but no
        // longer light the HUD icon.
        foreach(var data in MasterDatas.Hints)
        {
            if(!string.IsNullOrEmpty(data.Flag))
            {
                if(FlagManager.Instance.GetFlagStatus(data.Flag) == EventFlagStatus.Normal)
                {
                    FlagManager.Instance.SetFlagStatus(data.Flag, EventFlagStatus.Hidden);
                }
            }
        }

        FlagManager.Instance.UpdateFlags(string.Empty);
        FlagManager.Instance.Commit();

        Singleton<GUIGroup>.Instance.HUD.NewHintIcon.gameObject.SetActive(false);
    }
    public void ShowShop()
    {
        Singleton<GUIGroup>.Instance.Shop.Show();
    }

    public void ShowMovie()
    {
        Singleton<GUIGroup>.Instance.HUD.Movie();
    }

    protected override void Update()
    {
        base.Update();
        var time = GameController.Instance.intervalHealer.GetTimeRemaining(1);
        if ("--:--" != time)
        {
            MovieLabel.text = Localize.Format(Strings.LK_HINT_FREE_COIN_TIME, time);
            MovieIcon.color = MovieButton.color = new Color(0.4f,0.4f,0.4f,1.0f);
            // The collider is turned off so the greyed button cannot be pressed during the
            // cooldown.
            MovieButton.boxCollider2D.enabled = false;
        }
        else
        {
            MovieLabel.text = Localize.Format(Strings.LK_HINT_FREE_COIN);
            MovieIcon.color = MovieButton.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            MovieButton.boxCollider2D.enabled = true;
        }
    }
}
