/*
 * Drives the in-game HUD. Awake subscribes handlers to NotificationCenter messages for coins,
 * items, scraps, marks, details and flag changes; each handler opens a GUIGroup panel or refreshes
 * a button. Fomat matches the controller, exit, bag and map buttons to the current scene, and the
 * movement buttons forward to that scene. Update and Movie run the rewarded video: a video button
 * shows only when the GameController cooldown reads "--:--", and the reward is doubled during
 * local hours 12 and 21. OnApplicationPause schedules a notification for the next of those hours.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.Advertisements;

public class HUDPanel : Panel
{
    public Transform CoinIcon;
    public GameObject ControllerButton;
    public GameObject ExitButton;
    public GameObject VideoAdsX1;
    public GameObject VideoAdsX2;
    
    public tk2dSprite BagButton;
    public GameObject MapButton;
    public GameObject MapArrow;
    public GameObject NewHintIcon;

    public tk2dTextMesh CoinValue;
    
    private void Awake()
    {
        NotificationCenter.Instance.AddObserver(this, OnGetCoin, "MSG_GET_COIN");
        NotificationCenter.Instance.AddObserver(this, OnShowDetail, "MSG_DETAIL_EVENT");
        NotificationCenter.Instance.AddObserver(this, OnGetItem, "MSG_GET_ITEM");
        NotificationCenter.Instance.AddObserver(this, OnItemChanged, "ITEM_UPDATED");
        NotificationCenter.Instance.AddObserver(this, OnGetScrap, "MSG_GET_SCRAP");
        NotificationCenter.Instance.AddObserver(this, OnItemEquip, "MSG_ITEM_EQUIP");
        NotificationCenter.Instance.AddObserver(this, OnGetMark, "MSG_GET_MARK");        
        NotificationCenter.Instance.AddObserver(this, OnFlagChanged, "MSG_FLAG_UPDATED");
        NotificationCenter.Instance.AddObserver(this, Christmasgift, "CHANGE_SCENE");
        // Hidden at start; only OnFlagChanged shows it, and HintPanel hides it again.
        NewHintIcon.gameObject.SetActive(false);
        CoinValue.text = "x" + PlayerDatas.Instance.Coin;
    }

    /// <summary>
    /// Shows the new-hint icon when any hint's flag is Normal, the state HintPanel demotes to
    /// Hidden once the list is opened. This handler never hides the icon.
    /// </summary>
    private void OnFlagChanged(object flag)
    {
        foreach(var hintData in MasterDatas.Hints)
        {
            if(!string.IsNullOrEmpty(hintData.Flag))
            {
                if(FlagManager.Instance.GetFlagStatus(hintData.Flag) == EventFlagStatus.Normal)
                {
                    NewHintIcon.gameObject.SetActive(true);
                    return;
                }
            }
        }
    }

    protected override void OnEscape()
    {
    }

    public void ShowMapTutorial()
    {
        // The arrow is parented to the map button at local (0, 50, -800) and ping-pongs between y
        // 50 and 60 every 0.3 s.
        GameObject go = GameManager.Instantiate(MapArrow);
        go.transform.SetParent(MapButton.transform);
        go.transform.localPosition = Vector3.up * 50 + Vector3.back * 800;
        iTween.MoveTo(go, iTween.Hash(
        "y", 60,
        "islocal", true,
        "time", 0.3,
        "looptype", iTween.LoopType.pingPong        
        ));
        MapButton.SetActive(true);

        // Saving IsShowMap makes later Fomat calls keep the map button visible.
        Persistence.SetValue(SaveKeys.IsShowMap, true);
        Persistence.Save();
    }

    private void OnGetMark(object mark)
    {
        Singleton<GUIGroup>.Instance.ShowMarkPanel();
    }

    private void OnItemEquip(object item)
    {
        // An equipped item's sprite is its id plus "_u"; with nothing equipped, the default bag
        // sprite returns.
        if (!string.IsNullOrEmpty(Singleton<ItemManager>.Instance.CurrentItem))
        {
            BagButton.SetSprite(Singleton<ItemManager>.Instance.CurrentItem + "_u");
        }
        else
        {
            BagButton.SetSprite("btn_item");
        }
    }

    private void OnGetScrap(object scrap)
    {
        GameManager.Sound.PlaySE(Sounds.se_getscrap);
        Singleton<GUIGroup>.Instance.ShowScrapDetailPanel(scrap.ToString());
    }

    private void OnGetItem(object item)
    {
        Singleton<GUIGroup>.Instance.ShowItemPanel((string)item);
        Singleton<ItemManager>.Instance.OnGetItem((string)item);
    }

    private void OnItemChanged(object item)
    {
        // The exit button needs item_flashlight2 and a scene that shows exits; Exit then also
        // needs the light to be on.
        if (Singleton<ItemManager>.Instance.ContainsItem("item_flashlight2"))
        {
            ExitButton.SetActive(GameController.Instance.CurrentScene.IsShowExit);
        }
        else
        {
            ExitButton.SetActive(false);
        }
    }
    
    private void OnGetCoin(object coin)
    {
        ECCoinEvent coinEvent = (ECCoinEvent)coin;
        // The last argument tells the effect whether the coin object is on the UI layer.
        Singleton<EffectController>.Instance.ShowCoinEffect(coinEvent.transform.position, coinEvent.Coin, coinEvent.gameObject.layer == LayerMask.NameToLayer("UI"));
    }

    public void UpdateCoinPlus(object coin)
    {
        // The payload must be an object array whose first element is a boxed int coin count; any
        // other shape throws InvalidCastException.
        object[] datas = (object[])coin;
        GameManager.Sound.PlaySE(Sounds.se_getmoney);
        PlayerDatas.Instance.AddCoin((int)datas[0]);
    }

    /// <summary>
    /// Calls the handlers with null because they ignore their argument, reapplying the scene's
    /// button state.
    /// </summary>
    public void Fomat()
    {
        ControllerButton.SetActive(GameController.Instance.CurrentScene.IsShowController);
        OnItemChanged(null);
        OnItemEquip(null);
        MapButton.SetActive(Persistence.GetValue<bool>(SaveKeys.IsShowMap));
    }

    public void Bag()
    {
        Singleton<GUIGroup>.Instance.Bag.Show();
    }

    public void Map()
    {
        // Clears children, such as the arrow from ShowMapTutorial, before the map opens.
        if(MapButton.transform.childCount > 0)
        {
            MapButton.transform.Clear();
        }

        Singleton<GUIGroup>.Instance.Map.Show();
    }

    public void Light(LightButton light)
    {
        if(light.IsOn)
        {
            light.Off();
        }
        else
        {
            light.On();
        }
    }

    public void Shop()
    {
        Singleton<GUIGroup>.Instance.Shop.Show();
    }
    public void Hint()
    {
        Singleton<GUIGroup>.Instance.Hint.Show();
    }

    public void Scrap()
    {
        Singleton<GUIGroup>.Instance.ShowScrapPanel();
    }

    public void NicoNico()
    {
    }

    public void Left()
    {
        GameController.Instance.CurrentScene.MoveLeft();
    }

    public void Move()
    {
        GameController.Instance.CurrentScene.MoveForwad();
    }

    public void Right()
    {
        GameController.Instance.CurrentScene.MoveRight();
    }

    public void OnShowDetail(object obj)
    {
        ECDetailEventData eventData = (ECDetailEventData)obj;
        Singleton<GUIGroup>.Instance.ShowDetailPanel(eventData);
    }

    public void Exit()
    {
        if(PlayerDatas.Instance.IsFlashLightOn)
        {
            GameController.Instance.CurrentScene.Exit();
        }
        else
        {
            NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_COMMON_01.ToString());
        }
    }

    public void Setting()
    {
        Singleton<GUIGroup>.Instance.ShowSettingPanel(false);
    }

    /// <summary>
    /// True for the whole local hours 12:00–12:59 and 21:00–21:59, the double-reward windows.
    /// </summary>
    public bool IsTime()
    {
        int hour = DateTime.Now.Hour;

        if (hour == 12)
        {
            return true;
        }

        if (hour == 21)
        {
            return true;
        }        

        return false;
    }

    protected override void Update()
    {
        base.Update();

        // GetTimeRemaining(1) reads "--:--" when no cooldown runs. Only then does a video button
        // show: X2 during IsTime hours and X1 otherwise.
        if ("--:--" != GameController.Instance.intervalHealer.GetTimeRemaining(1))
        {
            VideoAdsX2.SetActive(false);
            VideoAdsX1.SetActive(false);
        }
        else if ("--:--" == GameController.Instance.intervalHealer.GetTimeRemaining(1))
        {
            bool isTime = IsTime();
            VideoAdsX2.SetActive(isTime);
            VideoAdsX1.SetActive(!isTime);
        }
    }

    public void Movie()
    {             
        // Needs a ready ad and movieCount above zero; HintPanel.ShowMovie also calls this.
        if(Advertisement.IsReady() && GameController.Instance.movieCount > 0)
        {
            var options = new ShowOptions();
            options.resultCallback = (r) =>
            {
                // Only a finished view pays, and then resets movieCount; skipped or failed views
                // grant nothing. The reward tier depends on the clock when the callback runs, not
                // when the ad started.
                if (r == ShowResult.Finished)
                {
                    if (IsTime())
                    {
                        Singleton<PurchaseReceiver>.Instance.Purchased(PurchaseItems.coin2);
                    }
                    else
                    {
                        Singleton<PurchaseReceiver>.Instance.Purchased(PurchaseItems.coin1);
                    }

                    GameController.Instance.SetMovieCount(0);
                }
            };

            Advertisement.Show(null, options);
        }
    }

    /// <summary>
    /// On pause, schedules a notification for the next bonus hour today. Before noon it targets
    /// 12:00, from 12:00 to 20:59 it targets 21:00, and from 21:00 on the target equals now, which
    /// gives 0 seconds and no notification. A pause at 10:30 registers 5400 seconds.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            var now = DateTime.Now;

            var currentHour = now.Hour;
            var destimeHour = now;
            if (currentHour < 12)
            {
                destimeHour = new DateTime(now.Year, now.Month, now.Day, 12, 0, 0);
            }
            else if (currentHour < 21)
            {
                destimeHour = new DateTime(now.Year, now.Month, now.Day, 21, 0, 0);
            }

            var timeSpanTwo = destimeHour - now;
            // The cast truncates to whole seconds, so a pause less than a second before the hour
            // also registers nothing.
            var totalSecondsTwo = (int) timeSpanTwo.TotalSeconds;
            if (totalSecondsTwo > 0)
            {
                Debug.Log("RegistNotification:" + totalSecondsTwo);
                Native.RegistNotification(totalSecondsTwo, Localize.Format(Strings.LK_PUSH_DOUBLE_TITLE),
                    Localize.Format(Strings.LK_PUSH_DOUBLE_CONTENT));
            }
        }
    }
        public void Christmasgift (object flag)
        {
        }

        private IEnumerator ShowGiftDialog()
        {
            yield return new WaitForSeconds(2);
            MessageGiftDialog.Show(Localize.Format(Strings.LK_CHRISTMAS_GIFT_MESSAGE), DialogButtons.OK);
        }
}
