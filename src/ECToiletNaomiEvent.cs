/*
 * Once Flag is First and no sub view is shown, runs one scare. It shakes the UI and scene cameras
 * for 2 seconds with a shock sound and Sprite in front of the HUD, then plays a voice and fades
 * the sprite over 2 seconds. Finally it sets toilet_item_block4 to First, hides Flag and unlocks.
 */
using UnityEngine;
using System.Collections;

public class ECToiletNaomiEvent : ECEvent {
    public bool Excuting;
    public SpriteRenderer Sprite;

    protected override void FrameUpdate()
    {
        if (!Excuting && FlagManager.Instance.GetFlagStatus(Flag) == EventFlagStatus.First )
        {


            if (!Singleton<GUIGroup>.Instance.IsSubShowed)
            {
                // Guards against starting the coroutine again on later frames; hiding Flag at the
                // end also ends the poll.
                Excuting = true;     
                StartCoroutine(EventCoroutine());
            }


        }
    }


    IEnumerator EventCoroutine()
    {
        GameController.Instance.Lock();
        iTween.ShakePosition(GameManager.Display.UICamera.gameObject, new Vector3(10, 10, 0), 2);
        GameManager.Sound.PlaySE(Sounds.se_shock);

        Sprite.gameObject.SetActive(true);
        // Vector3.back * 100 puts the sprite 100 units toward -z from the HUD.
        Sprite.transform.position = Singleton<GUIGroup>.Instance.HUD.transform.position + Vector3.back * 100;
        iTween.ShakePosition(GameController.Instance.CurrentScene.SceneCamera.gameObject, new Vector3(10, 10, 0), 2);
        yield return new WaitForSeconds(2f);

        GameManager.Sound.PlaySE(Sounds.se_voice_yurusanai);
        Sprite.ColorTo(new Color(1f, 1f, 1f, 0f), 2f);

        yield return new WaitForSeconds(2f);
        FlagManager.Instance.SetFlagStatus(ECEventFlags.toilet_item_block4, EventFlagStatus.First);
        FlagManager.Instance.SetFlagStatus(Flag, EventFlagStatus.Hidden, true, true);
        GameController.Instance.UnLock();
    }

}
