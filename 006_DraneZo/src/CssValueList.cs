/*
 * Holds an ordered, index-addressable sequence of CSS values that serializes through
 * StyleSerializer and compares by content. Values enter only through the constructors or AddItem,
 * and an internal live flag is fixed when the list is built.
 */
using ValueSequence = System.Collections.Generic.IEnumerable<CssValue3>;

/// <summary>
/// Represents a list of CSS values.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Value)]
internal sealed class CssValueList : CssValue3, ValueSequence, ICssValueList
{
    /// <summary>
    /// Backing store in insertion order; Length, the indexer, enumeration and equality all read it
    /// directly.
    /// </summary>
    private readonly System.Collections.Generic.List<CssValue3> items;

    /// <summary>
    /// Only the internal constructors set this; lists built with a public constructor report false
    /// from IsLive.
    /// </summary>
    private bool live;

    public CssValueList()
        : base(2)
    {
        items = new System.Collections.Generic.List<CssValue3>();
    }

    public CssValueList(ValueSequence values)
        : base(2)
    {
        // Copies the sequence's current elements, so later changes to the source are not seen; a
        // null sequence makes the List constructor throw ArgumentNullException.
        items = new System.Collections.Generic.List<CssValue3>(values);
    }

    internal CssValueList(bool isLive)
        : this()
    {
        SetLive(isLive);
    }

    internal CssValueList(bool isLive, ValueSequence values)
        : this(values)
    {
        SetLive(isLive);
    }

    internal void AddItem(CssValue3 value)
    {
        items.Add(value);
    }

    /// <summary>
    /// A string representing the complete property value.
    /// </summary>
    public override string CSSText
    {
        get
        {
            return StyleSerializer.Serialize((CssValue3)this);
        }
        set
        {
            // Assignment never changes the list; the setter only calls ThrowHelper.ThrowError15.
            ThrowHelper.ThrowError15();
        }
    }

    /// <summary>Gets the number of elements in the collection.</summary>
    public int Length
    {
        get
        {
            return items.Count;
        }
    }

    /// <inheritdoc />
    public CssValue3 this[int index]
    {
        get
        {
            return items[index];
        }
    }

    internal bool IsLive()
    {
        return live;
    }

    private void SetLive(bool value)
    {
        live = value;
    }

    /// <summary>Gets the enumeration of the property values.</summary>
    public System.Collections.Generic.IEnumerator<CssValue3> GetEnumerator()
    {
        return items.GetEnumerator();
    }

    /// <inheritdoc />
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    protected override bool IsEqualTo(CssValue3 other)
    {
        if (other is CssValueList list)
        {
            if (ReferenceEquals(this, list))
                return true;
            // The cheap checks run first, so the element loop only runs for lists of the same
            // value type and length.
            if (!CSSValueType.Equals(list.CSSValueType) || list.Length != Length)
                return false;
            for (int i = 0; i < Length; i++)
            {
                // Items are compared pairwise by position, so the same items in a different order
                // are not equal.
                if (!this[i].Equals(list[i]))
                    return false;
            }
            return true;
        }
        return false;
    }

    public override System.Type __n3f812deee7c3ee41e296e983()
    {
        return typeof(ICssValueList);
    }
}
