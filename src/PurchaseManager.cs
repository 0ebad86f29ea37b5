/*
 * Gives what the store or a watched video paid for: a coinN product adds N coins, removeads takes
 * the advertisement away.
 */
using UnityEngine;

public class PurchaseManager : MonoBehaviour
{
    public void OnPurchaseCompleted(PurchaseItems item)
    {
        if (item == PurchaseItems.removeads)
        {
            Singleton<GUIGroup>.Instance.Advertisment.SetActive(false);
        }
        else
        {
            PlayerDatas.Instance.AddCoin(int.Parse(item.ToString().Substring("coin".Length)));
        }
    }

    public void OnReviewCompleted()
    {
        Debug.Log("Review completed");
    }
}
