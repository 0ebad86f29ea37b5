/*
 * Plays a flickering-light ending when its object initializes, choosing one of three coroutines
 * from the inventory and a saved step. Each toggles the scene camera's LightController object
 * through SetLightOn, posts text messages between bursts of random flicker and holds
 * GameController locks meanwhile. Two of them end by releasing the locks, restoring the HUD and
 * hiding the b1_start flag. EventCoroutine instead jumps to floorb12 through QuickGoto, which
 * swaps in a scene prefab and saves the new location.
 */
using UnityEngine;
using System.Collections;

public class ECEndingOtoishi : ECEvent
{
    public override void Initialize()
    {
        base.Initialize();

        // A coroutine can only start on an active object, so an inactive one does nothing. Holding
        // item_block_5 takes precedence over the saved step, and a step other than 0 or 1 starts
        // nothing.
        if (this.gameObject.activeInHierarchy)
        {
            if (Singleton<ItemManager>.Instance.ContainsItem("item_block_5"))
            {
                StartCoroutine(EventOhonoCoroutine());
            }
            else
            {
                if (Persistence.GetValue<int>(SaveKeys.EndingOtoishiStep) == 0)
                {
                    StartCoroutine(EventCoroutine());
                }
                else if (Persistence.GetValue<int>(SaveKeys.EndingOtoishiStep) == 1)
                {
                    StartCoroutine(EventCoroutine2());
                }
            }
        }
    }

    private IEnumerator EventOhonoCoroutine()
    {
        // The current scene camera must carry a LightController; SetLightOn toggles its
        // LightObject.
        var lc = GameController.Instance.CurrentScene.SceneCamera.GetComponent<LightController>();
        GameController.Instance.LockEvent();
        GameController.Instance.LockUI();

        yield return new WaitForSeconds(2f);

        GameManager.Sound.PlaySE(Sounds.se_ghost_appearance);

        SetLightOn(lc, false);

        Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(false);

        for (int j = 0; j < 3; j++)
        {
            // Integer Random.Range excludes the max, so each burst has 5 to 9 flickers. Each
            // flicker is two waits of 0.05 to 0.1 s, so a burst lasts roughly 0.5 to 1.8 s.
            var flashCount = UnityEngine.Random.Range(5, 10);
            for (int i = 0; i < flashCount; i++)
            {
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.1f));
                SetLightOn(lc, true);
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.1f));
                SetLightOn(lc, false);
            }

            // After the three bursts the light ends on, then off, then on, each time with its own
            // message. Random.Range(3, 5) gives a wait of 3 or 4 s.
            if (j == 0)
            {
                //播放 LK_B1_END_A_01
                SetLightOn(lc, true);
                NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_B1_END_A_01);
                yield return new WaitForSeconds(UnityEngine.Random.Range(3, 5));
            }
            else if (j == 1)
            {
                //播放 LK_B1_END_A_02
                SetLightOn(lc, false);
                NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_B1_END_A_02);
                yield return new WaitForSeconds(5f);
            }
            else if (j == 2)
            {
                //播放 LK_B1_END_A_03
                SetLightOn(lc, true);
                NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_B1_END_A_03);
                yield return new WaitForSeconds(5f);
            }
        }

        // Both locks taken at the start are released here, and HUD.Fomat runs before the HUD is
        // shown again.
        GameController.Instance.UnLockEvent();
        GameController.Instance.UnLockUI();

        Singleton<GUIGroup>.Instance.HUD.Fomat();
        Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(true);

        FlagManager.Instance.SetFlagStatus(ECEventFlags.b1_start, EventFlagStatus.Hidden, true, true);
    }

    private IEnumerator EventCoroutine()
    {
        var lc = GameController.Instance.CurrentScene.SceneCamera.GetComponent<LightController>();
        GameController.Instance.LockEvent();
        GameController.Instance.LockUI();

        yield return new WaitForSeconds(2f);

        SetLightOn(lc, false);

        Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(false);

        for (int j = 0; j < 2; j++)
        {
            var flashCount = UnityEngine.Random.Range(5, 10);
            for (int i = 0; i < flashCount; i++)
            {
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.1f));
                SetLightOn(lc, true);
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.1f));
                SetLightOn(lc, false);
            }

            // There are two bursts: the light is on with A_01 after the first and off with A_02
            // after the second.
            if (j == 1)
            {
                SetLightOn(lc, false);
                NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_B1_END_A_02);
                yield return new WaitForSeconds(UnityEngine.Random.Range(3, 5));
            }
            else
            {
                SetLightOn(lc, true);
                NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_B1_END_A_01);
                yield return new WaitForSeconds(UnityEngine.Random.Range(3, 5));
            }
        }

        // The event and UI locks are not released here; QuickGoto replaces the scene after a
        // further 5 s.
        yield return new WaitForSeconds(5);

        QuickGoto("floorb12");
    }

    private IEnumerator EventCoroutine2()
    {
        // This variant also takes the general lock, turns the light off before the first wait and
        // sets the blood and block-5 flags up front.
        GameController.Instance.Lock();
        var lc = GameController.Instance.CurrentScene.SceneCamera.GetComponent<LightController>();
        SetLightOn(lc, false);
        GameController.Instance.LockEvent();

        FlagManager.Instance.SetFlagStatus(ECEventFlags.b1_blood, EventFlagStatus.First);
        FlagManager.Instance.SetFlagStatus(ECEventFlags.b1_item_block_5, EventFlagStatus.First, true);

        var flashCount = UnityEngine.Random.Range(5, 10);

        for (int i = 0; i < flashCount; i++)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.1f));
            SetLightOn(lc, true);
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.1f));
            SetLightOn(lc, false);
        }

        SetLightOn(lc, true);
        NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_B1_END_A_05);
        yield return new WaitForSeconds(6);

        // The general, event and UI locks are released together after the 6 s message.
        GameController.Instance.UnLockEvent();
        GameController.Instance.UnLockUI();
        GameController.Instance.UnLock();

        Singleton<GUIGroup>.Instance.HUD.Fomat();
        Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(true);

        FlagManager.Instance.SetFlagStatus(ECEventFlags.b1_start, EventFlagStatus.Hidden, true, true);
    }

    private void SetLightOn(LightController lc, bool on)
    {
        lc.LightObject.SetActive(on);
    }

    public static void QuickGoto(string scene)
    {
        // Replaces the current scene without a transition. It clears SceneParent, loads the prefab
        // at scenes/ plus the name, makes it CurrentScene and parents it, then records the scene
        // and an empty source in Navigation and saves them.
        GameController.Instance.SceneParent.Clear();
        var next = GameManager.Load<ECScene>("scenes/" + scene);
        next.gameObject.SetActive(true);
        GameController.Instance.CurrentScene = next;
        Singleton<GUIGroup>.Instance.Text.Show();
        next.transform.SetParent(GameController.Instance.SceneParent);
        Navigation.Instance.CurrentScene = scene;
        Navigation.Instance.CurrentSource = string.Empty;
        

        Persistence.SetValue(SaveKeys.CurrentScene, scene);
        Persistence.SetValue(SaveKeys.CurrentSource, string.Empty);
        Persistence.Save();

        // Initialize(true) runs only after the new scene is current and parented, so code reaching
        // GameController.CurrentScene during initialization sees it.
        next.Initialize(true);

        // For floorb1 the light is switched off after Initialize, since the camera it hangs from
        // is looked up through the new scene.
        if (scene == "floorb1")
        {
            var lc = GameController.Instance.CurrentScene.SceneCamera.GetComponent<LightController>();
            lc.LightObject.SetActive(false);
        }

        // CHANGE_SCENE is posted last, once the scene is initialized and saved.
        NotificationCenter.Instance.PostNotification("CHANGE_SCENE", scene);
    }
}
