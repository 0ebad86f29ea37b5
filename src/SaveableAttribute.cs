/*
 * Attribute carrying a storage key and an order number; the one-argument constructor leaves the
 * order at zero.
 */
using UnityEngine;
using System;

/// <summary>
/// No AttributeUsage is declared, so the C# defaults apply: any target, one per member, inherited.
/// </summary>
public class SaveableAttribute : Attribute
{
    public string _key;
    public int _order;

    public SaveableAttribute(string key)
    {
        this._key = key;
    }
    public SaveableAttribute(string key, int order)
    {
        this._key = key;
        this._order = order;
    }

    public string Key
    {
        get
        {
            return this._key;
        }
    }

    public int Order
    {
        get
        {
            return this._order;
        }
    }
}
