/*
 * A shop screen: purchases go to the native store by the name of the button's tag, and every frame
 * the panel switches between a cooldown timer and the movie button.
 */
using UnityEngine;

public class ShopPanel : Panel 
{
	public tk2dTextMesh CoinLabel;
	public tk2dTextMesh TimeText;
	public tk2dTextMesh MovieLabel;
	public GameObject MovieButton;
	public GameObject UntiyAdsX1;
	public GameObject UntiyAdsX2;
	
	public void Buy(Button button)
	{
		Native.RequestPurchase(button.Tag.name);
	}
	
	protected override void Update()
	{
		base.Update();
		MovieLabel.text = Localize.Format(Strings.LK_SHOP_MOVIE);
		
		// --:-- means no time remains; any other string is a countdown, during which the movie
		// button hides and UntiyAdsX1 shows.
		var time = GameController.Instance.intervalHealer.GetTimeRemaining(1);
		if("--:--" != time)
		{
			TimeText.text = time;
			TimeText.gameObject.SetActive(true);
			MovieButton.SetActive(false);
			UntiyAdsX2.SetActive(false);
			UntiyAdsX1.SetActive(true);
		}
		else
		{
			TimeText.gameObject.SetActive(false);
			MovieButton.SetActive(true);
			// When the HUD reports IsTime, UntiyAdsX2 replaces UntiyAdsX1 and the label becomes
			// LK_SHOP_MOVIE2, after being reset to LK_SHOP_MOVIE at the start of each frame.
			var isTime = Singleton<GUIGroup>.Instance.HUD.IsTime();
			UntiyAdsX2.SetActive(isTime);
			UntiyAdsX1.SetActive(!isTime);
			if(isTime)
				MovieLabel.text = Localize.Format(Strings.LK_SHOP_MOVIE2);
		}
	}
	
	private void Movie()
	{
		Singleton<GUIGroup>.Instance.HUD.Movie();
	}
}
