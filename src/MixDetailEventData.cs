/*
 * Runs a drag-and-drop jigsaw: pieces under PuzzleParent follow the mouse inside the area set by
 * LefTop and RightBottom, and a piece released within Adsorption of the same-named child of
 * AnswerParent snaps onto it. The layout is saved after every release, and Initialize restores it
 * through LoadGame before CanClick lets Update take input. After each release, Check compares the
 * pieces with their answers and calls Unlock(false) once they all lie within Faulttolerance.
 * Unlock(true) instead tweens every piece onto its answer. Both paths end in OnCompleted, which
 * closes the view, posts the item notification and updates two flags.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;

public class MixDetailEventData : ECDetailEventData
{
    public GameObject AnswerParent;
    public GameObject PuzzleParent;
    public GameObject CurrentItem;
    /// <summary>
    /// Both are world-space distances between a piece and its answer: Faulttolerance decides
    /// whether Check counts the piece as placed, and Adsorption is the snap radius used on release.
    /// </summary>
    public float Faulttolerance;
    public float Adsorption;
    /// <summary>
    /// beginPos is the piece's local position and beginTouchPos the world touch point, both taken
    /// at press time; dragging adds the touch delta to beginPos.
    /// </summary>
    public Vector2 beginPos;
    public Vector2 beginTouchPos;
    public Vector2 touchEndPos;
    public Transform LefTop;
    public Transform RightBottom;
    /// <summary>
    /// Gates all of Update; it is set true only after the saved layout is applied, and Unlock sets
    /// it false so input stops after completion.
    /// </summary>
    public bool CanClick;
    public override void Initialize()
    {
        base.Initialize();
        LoadGame();
        CanClick = true;
    }

    private void LoadGame()
    {
        // Entries have the form "name#x,y,z;", as written by SaveGame, and are parsed with the
        // invariant culture so the decimal separator matches whatever the device locale is.
        string datas = Persistence.GetValue<string>(SaveKeys.MixGameData);
        string[] items = datas.Split(';');
        // A string of zero or one characters counts as no save. The empty piece after the trailing
        // ';' splits into one value and is skipped by the Length == 2 test.
        if(datas.Length > 1)
        {
            foreach(string item in items)
            {
                string[] values = item.Split('#');
                if(values.Length == 2)
                {
                    // Pieces absent from the save keep their scene position; if several children
                    // share a saved name, all of them receive that position.
                    for(int i = 0; i < PuzzleParent.transform.childCount; i++)
                    {
                        var child = PuzzleParent.transform.GetChild(i);
                        if(child.name == values[0])
                        {
                            string[] position = values[1].Split(',');
                            child.localPosition = new Vector3(System.Convert.ToSingle(position[0], CultureInfo.InvariantCulture),System.Convert.ToSingle(position[1], CultureInfo.InvariantCulture), System.Convert.ToSingle(position[2], CultureInfo.InvariantCulture)) ;
                            child.SetSiblingIndex((int)child.localPosition.z);
                        }
                    }
                }
            }
        }
        else 
        {
            // Without a save, child i gets z = i - count, so with 3 pieces the z values are -3, -2
            // and -1, and the first sibling has the smallest z.
            for(int i = 0; i < PuzzleParent.transform.childCount; i++)
            {
                var child = PuzzleParent.transform.GetChild(i);
                child.SetLocalZ(-PuzzleParent.transform.childCount+i);
            }
        }
    }

    private void SaveGame()
    {
        string datas = string.Empty;
        for(int i = 0; i < PuzzleParent.transform.childCount; i++)
        {
            var child = PuzzleParent.transform.GetChild(i);
            datas += child.name + "#" + child.localPosition.x.ToString(CultureInfo.InvariantCulture) + "," + child.localPosition.y.ToString(CultureInfo.InvariantCulture) + "," + child.localPosition.z.ToString(CultureInfo.InvariantCulture) + ";";
        }
        Persistence.SetValue(SaveKeys.MixGameData, datas);
    }

    protected override void Update()
    {
        if(!CanClick)
            return;
        if(Input.GetMouseButtonDown(0))
        {
            CurrentItem = null;
            // The mouse point is converted with the UI camera, and a raycast with zero direction
            // returns the 2D collider lying at that point, if any.
            Vector2 touchpos = GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D hitinfo = Physics2D.Raycast(touchpos,Vector3.zero);
            // Only objects whose names start with "mix_item_" can be picked; any other press
            // leaves CurrentItem null, so dragging and release handling do nothing.
            if(hitinfo.collider != null && hitinfo.collider.gameObject.name.StartsWith("mix_item_"))
            {
                CurrentItem = hitinfo.collider.gameObject;
                // The picked piece moves to sibling index 0, and z is then rebuilt from sibling
                // order, so it gets the smallest z (-count) and the z order keeps following the
                // hierarchy order.
                CurrentItem.transform.SetSiblingIndex(0);
                beginPos = CurrentItem.transform.localPosition;
                beginTouchPos = touchpos;
                for(int i = 0; i < PuzzleParent.transform.childCount; i++)
                {
                    var child = PuzzleParent.transform.GetChild(i);
                    child.SetLocalZ(-PuzzleParent.transform.childCount+i);
                }
            }
        }

        if(Input.GetMouseButton(0))
        {
            Vector2 touchpos = GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);
            if(CurrentItem != null)
            {
                // The new position is the start position plus the world-space touch delta, passed
                // through Clamp with the two corner positions; z stays unchanged so the depth
                // order survives the drag.
                Vector2 movepos = touchpos - beginTouchPos;
                Vector2 position = (beginPos + movepos).Clamp(LefTop.transform.localPosition,RightBottom.transform.localPosition);
                CurrentItem.transform.localPosition = new Vector3(position.x, position.y, CurrentItem.transform.localPosition.z);
            }
        }
        
        if(Input.GetMouseButtonUp(0))
        {
            // A release with nothing picked skips snapping, saving and checking.
            if(CurrentItem == null)
                return;
            // Only the first answer with the piece's name is tested, and the break ends the search
            // whether or not the piece snapped. For example, with Adsorption 0.5 and a distance of
            // 0.3, the piece takes the answer's x and y and keeps its own z.
            for(int i = 0; i < AnswerParent.transform.childCount; i++)
            {
                var answer = AnswerParent.transform.GetChild(i);
                if(answer.name == CurrentItem.name)
                {
                    if(Vector2.Distance(CurrentItem.transform.position , answer.transform.position) < Adsorption)
                    {
                        CurrentItem.transform.position = new Vector3(answer.transform.position.x , answer.transform.position.y, CurrentItem.transform.position.z);
                    }
                    break;
                }
            }
            // Saving comes before Check, so the final layout is stored even when completion closes
            // the view.
            SaveGame();
            Check();            
        }
    }

    private void Check()
    {
        // A piece with no same-named answer is ignored. The first matched piece found outside
        // Faulttolerance returns early, and Unlock is not reached.
        foreach(var item in PuzzleParent.transform)
        {
            foreach(var answer in AnswerParent.transform)
            {
                Transform itemchild = (Transform)item;
                Transform answerchild = (Transform)answer;
                if(itemchild.name == answerchild.name)
                {
                    if(Vector2.Distance(itemchild.transform.position , answerchild.transform.position) < Faulttolerance)
                    {
                        break;                        
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }
        Unlock(false);
    }

    public override void Unlock(bool byCoin)
    {
        // Input is disabled first on both paths, so no drag can interfere while the unlock tween
        // or completion runs.
        CanClick = false;
        if(byCoin)
        {
            StartCoroutine(UnlockCoroutine());
        }
        else 
        {
            OnCompleted();
        }
        
    }

    IEnumerator UnlockCoroutine()
    {
        foreach(Transform item in PuzzleParent.transform)
        {
            foreach(Transform answer in AnswerParent.transform)
            {
                
                if(item.name == answer.name)
                {
                    // Each piece tweens linearly for 1 second to its answer's x and y, keeping its
                    // own z; the 2-second wait below outlasts these tweens before completion.
                    iTween.MoveTo(item.gameObject,iTween.Hash("position",new Vector3(answer.transform.position.x,answer.transform.position.y,item.transform.position.z),"time",1,"easetype",iTween.EaseType.linear));
                    break;
                }
            }
        }
        yield return new WaitForSeconds(2);

        OnCompleted();
    }

    private void OnCompleted()
    {
        // The view closes before the item notification is posted and the flags change.
        Close();
        NotificationCenter.Instance.PostNotification("MSG_GET_ITEM","item_stalkerphoto");
        FlagManager.Instance.SetFlagStatus(ECEventFlags.hint_18,EventFlagStatus.Normal);
        FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_photo,EventFlagStatus.Hidden,true,true);


    }
}
