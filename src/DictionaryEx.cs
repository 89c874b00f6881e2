/*
 * Dictionary that also records keys in insertion order in mList, which its own Add, Remove,
 * indexer setter and Clear keep in step. These members hide the base ones, so calls through a
 * Dictionary-typed reference bypass mList.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
/// <summary>
/// 用于排序字典的数据结构
/// </summary>

public class DictionaryEx<TKey,TValue>:Dictionary<TKey,TValue>
{
    public List<TKey> mList = new List<TKey>();
    public void Add(TKey tkey,TValue tvalue)
    {
        mList.Add(tkey);
        base.Add(tkey,tvalue);
    }

    public bool Remove(TKey tkey)
    {
        mList.Remove(tkey);
        return base.Remove(tkey);
    }

    new public TValue this[TKey tkey]
    {
        get
        {
            return base[tkey];
        }
        set
        {
            if (this.ContainsKey(tkey))
            {
                base[tkey] = value;
            }
            else
            {
                this.Add(tkey, value);
            }
        }
    }

    new public bool ContainsKey(TKey tkey)
    {
        // Answers from the list with a linear scan rather than the hash lookup.
        return mList.Contains(tkey);
    }
    new public void Clear()
    {
        mList.Clear();
        base.Clear();
    }
}
