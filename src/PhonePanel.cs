/*
 * Incoming-call panel. While it shows, it mutes the BGM and SE players and rings and vibrates
 * every three seconds as long as the accept button is active. On hide it sets both volumes back to
 * 1, resets the phone event's CurrentTime and destroys itself. Accept hides the accept controls,
 * centers the decline ones and plays a random call clip; Decline stops the ringing and hides the
 * panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class PhonePanel : Panel
{
    public GameObject AcceptButton;
    public GameObject DeclineButton;
    public GameObject Accept_text;
    public GameObject Decline_text;
    public ECPhoneEvent phoneEvent;
    public AudioSource Sound;
    protected override void OnPanelHided()
    {
        base.OnPanelHided();
        // Volumes are set to 1, not to whatever they were before the panel showed.
        GameManager.Sound.BGMPlayer.volume = 1;
        GameManager.Sound.SEPlayer.volume = 1;
        phoneEvent.CurrentTime = 0f;
        Destroy(this.gameObject);
    }
    protected override void OnPanelShowing()
    {
        base.OnPanelShowing();
        GameManager.Sound.BGMPlayer.volume = 0;
        GameManager.Sound.SEPlayer.volume = 0;
    }
    protected override void OnPanelShowed()
    {
        base.OnPanelShowed();
        StartCoroutine(PhoneCoroutine());
    }

    IEnumerator PhoneCoroutine()
    {
        // Ringing stops once AcceptButton is inactive, checked after each 3-second wait, or when
        // Decline stops the coroutine. With sound disabled, it still waits but neither rings nor
        // vibrates.
        while(true)
        {
            if(AcceptButton.activeInHierarchy)
            {
                if(PlayerDatas.Instance.IsEnableSound)
                {
                    GameManager.Sound.PlaySE(Sounds.se_telephone);
                    GameManager.Sound.Vibrate();
                }

                yield return new WaitForSeconds(3);
            }
            else yield break;
        }
    }

    void Accept()
    {
        AcceptButton.SetActive(false);
        Accept_text.SetActive(false);

        DeclineButton.transform.SetLocalX(0);
        Decline_text.transform.SetLocalX(0);

        // The upper bound is excluded, so index is 1 to 14 and formats with two digits, e.g. 7
        // gives "se_phone_07". Enum.Parse throws if that name is not a Sounds member.
        int index = Random.Range(1,15);
        string soundName = "se_phone_" + index.ToString("D2");
        if(PlayerDatas.Instance.IsEnableSound)
        {
            // The clip plays through the panel's own Sound source, while the shared SE player
            // stays at volume 0 until the panel hides.
            Sound.clip = GameManager.Sound.mSoundList[(Sounds)System.Enum.Parse(typeof(Sounds),soundName)].Sound;
            Sound.Play();
        }
    }

    void Decline()
    {
        // Ringing stops before Hide, so no further ring starts while the panel closes.
        StopAllCoroutines();
        GameManager.Sound.StopSE();
        Hide();
    }
}
