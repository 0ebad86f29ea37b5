/*
 * Shows the passing effects under its own transform: the touch ripple where the screen was tapped,
 * the coin count rising where coins were found (the coins reach the HUD once it has shown), and
 * the camera shakes.
 */
using System.Collections;
using UnityEngine;

public class EffectController : Singleton<EffectController>
{
    public GameObject TouchEffectPrefab;
    public CoinCountEffect CoinEffectPrefab;

    public void ShakeSceneCamera()
    {
        ShakeSceneCamera(new Vector3(20f, 20f, 0f), 0.5f);
    }

    public void ShakeSceneCamera(Vector3 amount, float time)
    {
        iTween.ShakePosition(GameController.Instance.CurrentScene.SceneCamera.gameObject, amount, time);
    }

    public void ShakeUICamera()
    {
        iTween.ShakePosition(GameManager.Display.UICamera.gameObject, new Vector3(20f, 20f, 0f), 0.5f);
    }

    /// <summary>
    /// A ripple at a point in the user interface's world, growing and gone in half a second.
    /// </summary>
    public void ShowTouchEffect(Vector3 position)
    {
        var effect = Instantiate(TouchEffectPrefab);
        effect.transform.SetParent(transform);
        effect.transform.position = new Vector3(position.x, position.y, transform.position.z);
        iTween.ScaleTo(effect, Vector3.one * 2f, 0.5f);
        Destroy(effect, 0.5f);
    }

    public void ShowTouchEffect(Vector3 position, Sounds sound)
    {
        GameManager.Sound.PlaySE(sound);
        ShowTouchEffect(position);
    }

    /// <summary>
    /// The coin count at a point of the scene (isUI: of the user interface), then the coins added
    /// through the HUD.
    /// </summary>
    public void ShowCoinEffect(Vector3 position, int coin, bool isUI)
    {
        if (!isUI)
        {
            Vector3 screen = GameController.Instance.CurrentScene.SceneCamera.WorldToScreenPoint(position);
            position = GameManager.Display.UICamera.ScreenToWorldPoint(screen);
        }
        CoinCountEffect effect = Instantiate(CoinEffectPrefab);
        effect.transform.SetParent(transform);
        effect.transform.position = new Vector3(position.x, position.y, transform.position.z);
        effect.Count.text = "+" + coin;
        StartCoroutine(AddCoin(coin));
    }

    private IEnumerator AddCoin(int coin)
    {
        yield return new WaitForSeconds(1f);
        Singleton<GUIGroup>.Instance.HUD.UpdateCoinPlus(new object[] { coin });
    }
}
