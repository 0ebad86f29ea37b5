/*
 * Item button whose Selected property keeps the serialized flag and the Focus highlight in step.
 */
using UnityEngine;

public class ItemButton : Button
{
    public MeshRenderer Sprite;
    public string Name;
    public GameObject Focus;

    [SerializeField]
    private bool selected;

    public bool Selected
    {
        get
        {
            return selected;
        }
        set
        {
            selected = value;

            if (Focus != null)
            {
                Focus.SetActive(value);
            }
        }
    }

    /// <summary>
    /// Awake overwrites the serialized flag with false; Start then reapplies whatever Selected was
    /// set to in between.
    /// </summary>
    void Awake()
    {
        Selected = false;
    }

    void Start()
    {
        Selected = selected;
    }
}
