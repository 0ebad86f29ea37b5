/*
 * The close-up view: Show makes the close-up from its prefab under itself and offers to unlock it
 * for its Price in coins; closing calls the close-up's Terminate and OnClosed and destroys it.
 */
using UnityEngine;

/// <summary>
/// Holds at most one close-up at a time in current. Show and hiding both go through Clear, so the
/// previous close-up is terminated, closed and destroyed before another is made. Unlock checks the
/// coin balance first: a short balance offers the shop instead, and coins are taken only on a Yes
/// to the unlock dialog.
/// </summary>
public class DetailPanel : Panel
{
    public GameObject UnlockButton;
    public tk2dTextMesh UnlockButtonText;
    public tk2dTextMesh Price;

    private ECDetailEventData current;

    public void Show(ECDetailEventData dataPrefab)
    {
        Clear();

        current = GameManager.Instantiate(dataPrefab);
        current.transform.SetParent(transform, false);
        current.OnCreate();

        // A Price of 0 or less hides the unlock button, though the price text is still set (for
        // example "x0").
        UnlockButton.SetActive(current.Price > 0);
        UnlockButtonText.text = current.UnlockButtonText;
        Price.text = "x" + current.Price;

        Show();
    }

    public void Unlock()
    {
        if (PlayerDatas.Instance.Coin < current.Price)
        {
            MessageDialog.Show(Localize.Format(Strings.LK_BUY_COIN), DialogButtons.YesNo).Callback = (DialogButtons button) =>
            {
                if (button == DialogButtons.Yes)
                {
                    Singleton<GUIGroup>.Instance.Shop.Show();
                }
            };
            return;
        }

        MessageDialog.Show(current.UnlockText, DialogButtons.YesNo).Callback = (DialogButtons button) =>
        {
            if (button == DialogButtons.Yes)
            {
                // The callback reads current when the answer comes, not when the dialog opened.
                PlayerDatas.Instance.SubCoin(current.Price);
                UnlockButton.SetActive(false);
                current.Unlock(true);
            }
        };
    }

    protected override void OnPanelHided()
    {
        base.OnPanelHided();
        Clear();
    }

    private void Clear()
    {
        if (current != null)
        {
            current.Terminate();
            current.OnClosed();
            Destroy(current.gameObject);
        }
        current = null;
    }
}
