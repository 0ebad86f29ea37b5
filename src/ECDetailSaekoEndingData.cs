/*
 * Runs a timed ending sequence. Update counts seconds until EventDelay passes and then starts
 * EventCoroutine once, guarded by Executing. The coroutine locks the game, hides the HUD, Detail
 * and sub-panels, posts two text messages, animates each WellFaceData face in turn and finally
 * calls StartEnding on the scene's ECWellSaekoEnding.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// 細子的结尾事件。
/// </summary>
public class ECDetailSaekoEndingData : ECDetailEventData
{
    public float CurrentTime;

    public float EventDelay = 5f;

    public bool Executing = false;

    public WellFaceData[] WellFaceDatas;

    public override void Initialize()
    {
        base.Initialize();
    }

    protected override void Update()
    {
        // base.Update and the timer run only until the sequence starts; Executing stops both
        // afterwards.
        if (!Executing)
        {
            base.Update();

            CurrentTime += Time.deltaTime;
            if (CurrentTime > EventDelay)
            {
                Executing = true;
                StartCoroutine(EventCoroutine());
            }
        }
    }

    private IEnumerator EventCoroutine()
    {
        GameController.Instance.Lock();

        Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(false);

        Singleton<GUIGroup>.Instance.DialogParent.Clear();

        // The move under the dustbin comes before Detail is switched off. A coroutine stops when
        // its object becomes inactive, so this order keeps the sequence running if this object sat
        // under Detail.
        this.transform.SetParent(Singleton<DustbinController>.Instance.transform);

        Singleton<GUIGroup>.Instance.Detail.gameObject.SetActive(false);

        Singleton<GUIGroup>.Instance.Detail.Status = PanelBase.PanelStatus.Hided;

        foreach (GameObject go in Singleton<GUIGroup>.Instance.SubPanels)
        {
            go.SetActive(false);
        }

        yield return new WaitForSeconds(1f);

        NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_B1_END_B_01);

        yield return new WaitForSeconds(8f);

        NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_B1_END_B_02);

        yield return new WaitForSeconds(5f);

        foreach(WellFaceData face in WellFaceDatas)
        {
            // Each face starts transparent at zero scale near the centre. The int Random.Range
            // excludes its max, so the start x and y lie in -20..19 and the targets in -100..99 at
            // z -5100. Scale, move and fade run together, and faces start 0.5 s apart.
            face.Face.color = new Color(1f, 1f, 1f, 0f);

            face.Face.transform.localScale = Vector3.zero;
            face.Face.transform.localPosition = new Vector3(UnityEngine.Random.Range(-20, 20), UnityEngine.Random.Range(-20, 20), -10f);
            face.Face.gameObject.SetActive(true);
            iTween.ScaleTo(face.Face.gameObject, iTween.Hash("scale", new Vector3( face.MaxSize.x, face.MaxSize.y, 1f), "time", 1));
            iTween.MoveTo(face.Face.gameObject, iTween.Hash("islocal", true, "position", new Vector3(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100), -5100f), "time", 1));
            GameManager.Sound.PlaySE(Sounds.se_ghost_up);
            face.Face.ColorTo(new Color(1f, 1f, 1f, 1f), 0.8f);

            yield return new WaitForSeconds(0.5f);
        }

        var saeko = GameController.Instance.CurrentScene.transform.GetComponentInChildren<ECWellSaekoEnding>();

        saeko.StartEnding();

        // The dustbin transform now holds this object, so it is cleared as the last step, after
        // StartEnding.
        Singleton<DustbinController>.Instance.transform.Clear();
    }
}

/// <summary>
/// 井中人脸的配置数据。
/// </summary>
[Serializable]
public class WellFaceData
{
    public SpriteRenderer Face;
    public Vector2 MaxSize;
}
