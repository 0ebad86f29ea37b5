/*
 * Combination-lock puzzle: OnCreate builds one PasswordDetailWord wheel per WordPositions slot,
 * using the matching sprite set, and each tap advances that wheel and runs Check. When every wheel
 * matches Passwords, Check calls ClearByUser and Unlock(false) and sets isCompleted, after which
 * taps are ignored. Both ClearByUser and Unlock are empty here, so subclasses supply the outcome.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpriteList
{
    public Sprite[] SpriteData;
}

public class PasswordDetailEventData : ECDetailEventData
{
    /// <summary>
    /// Passwords, Words and Rocks share indices with WordPositions; Check indexes Passwords and
    /// Words by Rocks position, so both must be at least as long as Rocks.
    /// </summary>
    public List<int> Passwords;
    public List<Transform> WordPositions;
    public List<SpriteList> Words;
    public List<PasswordDetailWord> Rocks;
    public PasswordDetailWord PasswordDetailWordPrefab;
    public bool isCompleted;
    public void OnTouchWord(PasswordDetailWord word)
    {
        if(isCompleted)
        {
            return;
        }

        int index = word.Index;
        PasswordDetailWord item =  Rocks[index];
        int value = item.Value;
        // Value cycles from 1 to N, where N is the sprite count. With N = 4 and the strip starting
        // at 0, taps give 1 (y -66), 2 (-132), 3 (-198) and 4 (-264); the next tap resets the
        // strip to 0 and value to 1, so the line below leaves it at -66.
        if(value == Words[index].SpriteData.Length)
        {
            value = 1;
            item.Sprite.transform.localPosition = Vector3.zero;
            item.Value = 1;
        }
        else
        {
            value++;
            item.Value = value;
        }

        // Each step moves the strip down one 66-unit row. Because Format lays out two copies,
        // value N shows the first sprite of the second copy, which is the same picture as value 0.
        item.Sprite.transform.localPosition = new Vector3(0,item.Sprite.transform.localPosition.y - 66,0);

        Check();
    }

    public virtual void Check()
    {
        bool result = true;
        for(int i = 0; i < Rocks.Count; i++)
        {
            int value = Rocks[i].Value;
            // Value N shows the same sprite as the start position, so it counts as 0, and password
            // digits range from 0 to N-1.
            if(value == Words[i].SpriteData.Length)
            {
                value = 0;
            }
            if(value != Passwords[i])
            {
     
                result = false;
                break;
            }
        }

        if(result)
        {
            ClearByUser();
            Unlock(false);
            isCompleted = true;
        }
    }

    protected virtual void ClearByUser()
    {

    }

    public override void OnCreate()
    {
        for(int i = 0; i < WordPositions.Count; i++)
        {
            // Each wheel reports taps to this object, knows its slot index, and starts at value 0
            // with its strip at rest.
            var item = GameManager.Instantiate<PasswordDetailWord>(PasswordDetailWordPrefab);
            item.Receiver = this.gameObject;
            item.Index = i;
            item.Format(Words[i]);
            item.Value = 0;
            Rocks.Add(item);

            // If the slot has a BoxCollider2D, its size and offset are copied onto the wheel's
            // collider and the slot's collider is destroyed, so only the wheel's collider remains.
            var box2D = WordPositions[i].GetComponent<BoxCollider2D>();
            if(box2D != null)
            {
                var box = item.GetComponent<BoxCollider2D>();
                box.size = box2D.size;
                box.offset = box2D.offset;
                Destroy(box2D);
            }

            item.transform.SetParent(WordPositions[i]);
            item.transform.localPosition = Vector3.zero;
        }
        isCompleted = false;
    }

    public override void Unlock(bool byCoin)
    {
        
    }
}
