/*
 * Each frame, waits until Flag is First and no dialog is open, then runs a baby scare once. The
 * scare grows Sprite from 0.1 to scale 2 over a second while shaking the UI camera and this
 * object, then fades the sprite out over the next second. Afterward it advances follow-up flags,
 * hides Flag and unlocks.
 */
using UnityEngine;
using System.Collections;

public class ECToiletBabyEvent : ECEvent {

    public bool Excuting;
    public SpriteRenderer Sprite;

    protected override void FrameUpdate()
    {
        if (!Excuting && FlagManager.Instance.GetFlagStatus(Flag) == EventFlagStatus.First &&

            Singleton<GUIGroup>.Instance.DialogParent.childCount == 0)
        {
            // Set before starting so only one coroutine runs; it is never cleared.
            Excuting = true;
            StartCoroutine(EventCoroutine());
        }
    }

    IEnumerator EventCoroutine()
    {
        GameController.Instance.Lock();
		// Hides baby_sound at the start, before the scare sound plays.
		FlagManager.Instance.SetFlagStatus(ECEventFlags.baby_sound, EventFlagStatus.Hidden, true);
        GameManager.Sound.PlaySE(Sounds.se_voice_baby2);

        Sprite.gameObject.SetActive(true);
        Sprite.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        iTween.ScaleTo(Sprite.gameObject, iTween.Hash("scale", Vector3.one * 2f, "time", 1));
        iTween.ShakePosition(GameManager.Display.UICamera.gameObject, new Vector3(10, 10, 0), 2);
        iTween.ShakeScale(this.gameObject, iTween.Hash("amount", new Vector3(0.2f, 0.2f, 1f), "time", 1));
        yield return new WaitForSeconds(1f);
		Sprite.ColorTo(new Color(1f, 1f, 1f, 0f), 1f);
        yield return new WaitForSeconds(1f);

		// love_mark_14 advances only from Initlize, so a later status is never overwritten.
		if (FlagManager.Instance.GetFlagStatus(ECEventFlags.love_mark_14) == EventFlagStatus.Initlize)
			FlagManager.Instance.SetFlagStatus(ECEventFlags.love_mark_14, EventFlagStatus.First);

		FlagManager.Instance.SetFlagStatus(ECEventFlags.toilet_horror_naomi, EventFlagStatus.First);
		FlagManager.Instance.SetFlagStatus(Flag, EventFlagStatus.Hidden, true, true);
        GameController.Instance.UnLock();
    }
}
