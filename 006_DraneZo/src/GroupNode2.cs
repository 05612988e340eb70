using System.Collections.Generic;

/// <summary>
/// A sized element that holds an ordered list of EntryList3 children.
/// </summary>
internal sealed class GroupNode2 : SizedElementBase
{
    private RangeTable4 parent;
    private readonly List<EntryList3> entries = new List<EntryList3>();

    internal GroupNode2(long offset, int length)
      : base(offset, length)
    {
    }

    internal RangeTable4 GetParent() => this.parent;

    /// <summary>
    /// This is the only setter and it is private, so the parent is never set from outside the
    /// class.
    /// </summary>
    private void SetParent(RangeTable4 value)
    {
        this.parent = value;
    }

    internal int GetChildCount() => this.entries.Count;

    /// <summary>
    /// The index must lie between 0 and GetChildCount() - 1.
    /// </summary>
    internal EntryList3 this[int index] => this.entries[index];

    internal override string GetKindName()
    {
        return StringDecoder2.GetString(1580480030);
    }

    /// <summary>
    /// Returns a copy of the list, so changes to the array do not affect the node.
    /// </summary>
    public EntryList3[] GetChildrenArray() => this.entries.ToArray();
}
