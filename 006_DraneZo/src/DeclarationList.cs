/*
 * Holds an ordered, mutable list of declarations and forwards every IList operation to a private
 * List<Declaration> while deriving from ListBase. Duplicates are kept, and order is insertion
 * order unless Insert is used.
 */
using System;
using System.Collections.Generic;

internal sealed class DeclarationList : ListBase, IList<Declaration>
{
    /// <summary>
    /// The only storage; it is created once and never replaced, so it is never null.
    /// </summary>
    private readonly List<Declaration> items = new List<Declaration>();

    public int Count
    {
        get
        {
            return this.items.Count;
        }
    }

    public bool IsReadOnly
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Out-of-range indexes throw ArgumentOutOfRangeException from the underlying list.
    /// </summary>
    public Declaration this[int index]
    {
        get
        {
            return this.items[index];
        }
        set
        {
            this.items[index] = value;
        }
    }

    public void Clear()
    {
        this.items.Clear();
    }

    /// <summary>
    /// Contains, Remove and IndexOf use default equality for Declaration, and Remove drops only the
    /// first match.
    /// </summary>
    public bool Contains(Declaration item)
    {
        return this.items.Contains(item);
    }

    public void CopyTo(Declaration[] array, int arrayIndex)
    {
        this.items.CopyTo(array, arrayIndex);
    }

    public bool Remove(Declaration item)
    {
        return this.items.Remove(item);
    }

    public IEnumerator<Declaration> GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    #region implemented members of ICollection<Declaration>
    /// <summary>
    /// Add is implemented explicitly, so it can be called only through an
    /// ICollection&lt;Declaration&gt; or IList&lt;Declaration&gt; reference, not on a
    /// DeclarationList variable.
    /// </summary>
    void ICollection<Declaration>.Add(Declaration t)
    {
        this.items.Add(t);
    }

    #pragma warning disable 1591
    #endregion

    #region implemented members of IEnumerable
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
    #endregion

    #region IList<Declaration> Member
    public int IndexOf(Declaration item)
    {
        return this.items.IndexOf(item);
    }

    /// <summary>
    /// An index equal to Count is accepted and appends at the end.
    /// </summary>
    public void Insert(int index, Declaration item)
    {
        this.items.Insert(index, item);
    }

    public void RemoveAt(int index)
    {
        this.items.RemoveAt(index);
    }
    #endregion
}
