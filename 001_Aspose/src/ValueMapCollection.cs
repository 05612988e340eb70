/*
 * Keeps MapEntry pairs in a list and finds a key by linear search with ==. SetValue overwrites the
 * first entry whose key matches or appends a new one, so CopyEntriesFrom merges another collection
 * key by key. ContentEquals compares counts, then looks up each key in the other collection.
 */
using System;
using System.Collections;


// 为 MapEntry 定义了 CollectionBase 。
internal sealed class ValueMapCollection : System.Collections.CollectionBase
{
    #region 构造函数
 
    public ValueMapCollection()
    {
    }
    #endregion   

    /// <summary>
    /// 向集合中添加 MapEntry
    /// </summary>
    /// <param name="c">MapEntry</param> 
    internal int AddEntry(MapEntry c)
    {
        this.InnerList.Add(c);
        // Returns the index of the new entry; AddEntry does not look for an existing key, unlike
        // SetValue.
        return this.InnerList.Count-1;
    }

    internal void SetValue(PropertyKey c, object e)
    {
        if (InnerList.Count>0)
        {
            foreach(MapEntry vv in InnerList)
            {
                // Keys are compared with ==, which is reference equality unless PropertyKey
                // overloads it.
                if (vv.arbo == c)
                { vv.arbp = e; return; }
            }            
        }
        {
            MapEntry v = new MapEntry();
            v.arbo = c;
            v.arbp = e;
            this.InnerList.Add(v);
        }
    }

    internal object GetValue(PropertyKey c)
    {
        if (InnerList.Count > 0)
        {
            foreach (MapEntry v in InnerList)
            {
                if (v.arbo == c)
                { return v.arbp ; }
            }
        }
        // A missing key and an entry whose value is null both give null.
        return null;
    }

    internal MapEntry FindEntry(PropertyKey c)
    {
        if (InnerList.Count > 0)
        {
            foreach (MapEntry v in InnerList)
            {
                if (v.arbo == c)
                { return v; }
            }
        }
        return null;
    }

    internal void CopyEntriesFrom(ValueMapCollection c)
    {
        foreach (MapEntry v in c)
        { 
            SetValue ( v.arbo, v.arbp); 
        }
    }

    internal bool ContentEquals(ValueMapCollection c)
    {
        if (Count != c.Count)
            return false;
        foreach (MapEntry v in InnerList)
        {
            MapEntry vv = c.FindEntry(v.arbo);
            // object.Equals treats two null values as equal.
            if (vv == null || !object.Equals(v.arbp, vv.arbp))
                return false;
        }
        return true;
    }
}
