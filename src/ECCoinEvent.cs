/*
 * Collectible coin that removes itself once taken. A touch saves a per-flag "_get" value, sets the
 * clear flag to status 2, posts MSG_GET_COIN and destroys the coin. Any later flag update destroys
 * the object again whenever the saved value is true.
 */
using UnityEngine;

public class ECCoinEvent : ECTouchEvent
{
	public int Coin;

	public override void OnFlagChanged (object flagName)
	{
		base.OnFlagChanged (flagName);

		string key = Flag;
		key += "_get";

		bool got = Persistence.GetValue<bool>(Persistence.ConvertKey(key));
		if (got) {
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public override bool OnTouch()
	{
		CompleteHidden = true;
		NotificationCenter.Instance.PostNotification ("MSG_GET_COIN", this);

		string key = Flag;
		key += "_get";
		Persistence.SetValue(Persistence.ConvertKey(key), true);

		FlagManager.Instance.SetFlagStatus ("clear_" + Flag, EventFlagStatus.Normal);
		Persistence.Save ();

		Destroy (this.gameObject);
		return true;
	}
}
