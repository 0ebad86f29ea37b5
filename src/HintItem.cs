/*
 * Drives one row in the hint list: it shows the hint's title, its price and whether it is owned.
 * An owned hint opens on tap; otherwise the row buys it with coins after a confirmation, or offers
 * the shop when coins are short. Ownership is a persisted int keyed by the hint ID, set to 1 once
 * bought.
 */
using UnityEngine;

public class HintItem : Button
{
	public HintData Data;
	
	public tk2dTextMesh Title;
	public tk2dTextMesh Price;
	public GameObject Lock;
	public GameObject UnLock;
	public GameObject Coin;
	
	public void Initialize(HintData data)
	{
		Data = data;
		Title.text = Localize.Format(data.HintID + "_TITLE");
		Price.text = "x" + data.Price.ToString();
		
		// Free hints are shown as unlocked without reading storage.
		if (data.Price == 0)
		{
			Lock.SetActive(false);
			UnLock.SetActive(true);
			Coin.SetActive(false);
		}
		else
		{
			UpdateUI();
		}
	}
	
	public void ShowHint()
	{
		// Ownership is read from the UnLock object's state, so Initialize must have run first.
		if (UnLock.activeInHierarchy)
		{
			Singleton<GUIGroup>.Instance.Hint.Detail.Show(Data);
		}
		else
		{
			
			if (PlayerDatas.Instance.Coin >= Data.Price)
			{
				MessageDialog dialog = MessageDialog.Show(Localize.Format(Strings.LK_BUY_HINT, Data.Price), DialogButtons.YesNo);
				
				dialog.Callback = (DialogButtons button) => {
					if (button == DialogButtons.Yes)
					{
						PlayerDatas.Instance.SubCoin(Data.Price);
						// Stores 1 under the converted hint key, which UpdateUI reads back to
						// switch the row to unlocked.
						Persistence.SetValue(Persistence.ConvertKey(Data.HintID), 1);
						Persistence.Save();
						UpdateUI();
						Track.OnPurchase(Data.HintID, 1, Data.Price);
					}
				};
			}
			else
			{
				MessageDialog dialog = MessageDialog.Show(Localize.Format(Strings.LK_BUY_COIN), DialogButtons.YesNo);
				
				dialog.Callback = (DialogButtons button) => {
					if (button == DialogButtons.Yes)
					{
						Singleton<GUIGroup>.Instance.Shop.Show();
					}
				};
			}
		}
	}
	
	public void UpdateUI()
	{
		// A stored value other than 0 or 1 hides Lock, UnLock and Coin alike.
		Lock.SetActive(Persistence.GetValue<int>(Persistence.ConvertKey(Data.HintID), 0) == 0);
		UnLock.SetActive(Persistence.GetValue<int>(Persistence.ConvertKey(Data.HintID), 0) == 1);
		Coin.SetActive(Persistence.GetValue<int>(Persistence.ConvertKey(Data.HintID), 0) == 0);
	}
}
