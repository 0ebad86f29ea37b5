/*
 * When Left is called while item_ingashi is the current item, shows two sprites, fades the second
 * from clear to opaque over 5 seconds, and then activates KillPhoto.
 */
using UnityEngine;
using System.Collections;

public class ECPhotoDetailEventData : ECDetailEventData {

	public SpriteRenderer Sprite1;
	public SpriteRenderer Sprite2;
	public GameObject KillPhoto;

    public bool Excuting;

    public void Left()
    {
        if (!Excuting)
        {
            if (Singleton<ItemManager>.Instance.CurrentItem == "item_ingashi")
            {
                // Set before the coroutine starts and never cleared, so the reveal runs at most
                // once per instance.
                Excuting = true;
                StartCoroutine(EventCoroutine());
            }
        }

    }

    IEnumerator EventCoroutine()
    {
        Sprite1.gameObject.SetActive(true);
        Sprite2.gameObject.SetActive(true);
        Sprite2.color = new Color(1f, 1f, 1f, 0f);
        Sprite2.ColorTo(new Color(1f, 1f, 1f, 1f), 5f);
        yield return new WaitForSeconds(5f);

        KillPhoto.gameObject.SetActive(true);
    }

    void GetPhoto()
    {

    }

}
