using System;

/// <summary>
/// Points at one option within one group; both indexes start at -1, meaning no selection.
/// </summary>
internal sealed class GridCursor
{
    /// <summary>
    /// Index value that marks no selection.
    /// </summary>
    private static readonly int InvalidIndex = -1;

    /// <summary>
    /// Gets or sets the number of the current group.
    /// </summary>
    /// <value>
    /// The number of the current group.
    /// </value>
    private int currentGroup = InvalidIndex;

    /// <summary>
    /// Gets or sets the number of the current option in the current group.
    /// </summary>
    /// <value>
    /// The number of the current option in the current group.
    /// </value>
    private int currentOption = InvalidIndex;

    /// <summary>
    /// Groups of radio buttons.
    /// </summary>
    private LabelArranger groups;

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="GridCursor"/> class.
    /// </summary>
    /// <param name="currentGroupNum">Current group number.</param>
    /// <param name="currentOptNum">Current option number of the current group.</param>
    /// <param name="grList">Radio groups.</param>
    /// <exception cref="ArgumentException">The groups are null.</exception>
    internal GridCursor(int currentGroupNum, int currentOptNum, LabelArranger grList)
    {
        // Only the group list is checked; the indexes are taken unvalidated and may be out of
        // range.
        if (grList == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580690723));
        }

        currentGroup = currentGroupNum;
        currentOption = currentOptNum;
        groups = grList;
    }

    #endregion Constructors

    /// <summary>
    /// Clears this instance.
    /// </summary>
    internal void ClearCurrent()
    {
        // The released option is replaced by an empty shape, so the slot stays occupied and later
        // indexes do not shift.
        GetCurrent().ReleaseChain();
        SetCurrent(new EmptyShape());
    }

    /// <summary>
    /// Checks the cleanups the state.
    /// </summary>
    internal void ClearIfUnused()
    {
        // Clears only when the option's hit target exists and holds no elements.
        PathNode2 curOpt = GetCurrent();
        if (curOpt != null)
        {
            ElementGroup widgetAnnot = curOpt.GetHitTarget();
            if (widgetAnnot != null)
            {
                if (widgetAnnot.CountElements() == 0)
                {
                    ClearCurrent();
                }
            }
        }
    }

    /// <summary>
    /// Checks whether the cursor points to an existing option.
    /// </summary>
    /// <returns>True - if the current option exists</returns>
    internal bool HasCurrent()
    {
        // Group bounds are checked first, since indexing groups with a bad row would fail.
        if (!IsValidRow())
        {
            return false;
        }
        if (currentOption < 0)
        {
            return false;
        }
        return currentOption < groups[currentGroup].Count;
    }

    /// <summary>
    /// Check if enumerator is valid
    /// </summary>
    /// <returns>True - if enumerator is valid</returns>
    internal bool IsValidRow()
    {
        if (currentGroup < 0)
        {
            return false;
        }
        return currentGroup < groups.GetLineCount();
    }

    /// <summary>
    /// Gets the current.
    /// </summary>
    /// <returns>Return current element from collection</returns>
    internal PathNode2 GetCurrent()
    {
        // Performs no bounds check; call HasCurrent first.
        return groups[currentGroup][currentOption];
    }

    /// <summary>
    /// Sets the current.
    /// </summary>
    /// <param name="cur">The current.</param>
    internal void SetCurrent(PathNode2 cur) { groups[currentGroup][currentOption] = cur; }

    /// <summary>
    /// Gets a copy of the current group.
    /// </summary>
    /// <returns>copy of collection</returns>
    internal PathSegmentList GetRow()
    {
        // Returns a new list, so changes to it do not reach the stored group.
        return new PathSegmentList(groups[currentGroup]);
    }

    #region Publics overrides

    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        return IsSameAs(obj as GridCursor);
    }

    /// <summary>
    /// Determines whether the specified <see cref="GridCursor" /> is equal to this instance.
    /// </summary>
    /// <param name="i">The <see cref="GridCursor" /> to compare with this instance.</param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="GridCursor" /> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public bool IsSameAs(GridCursor i)
    {
        if ((object)i == null)
        {
            return false;
        }

        if ((this.GetRowIndex() != i.GetRowIndex()) || (this.GetColumnIndex() != i.GetColumnIndex()))
        {
            return false;
        }

        // Cursors over equal-looking but distinct group lists are never equal; the lists are
        // compared by reference.
        return ReferenceEquals(this.groups, i.groups);
    }

    /// <summary>
    /// Serves as a hash function for a <see cref="GridCursor" />.
    /// </summary>
    /// <returns>
    /// A hash code for this instance that is suitable for use in hashing algorithms and data structures such as a hash table.
    /// </returns>
    public override int GetHashCode()
    {
        var hash = this.GetRowIndex();
        return hash.GetHashCode() ^ this.GetColumnIndex().GetHashCode() ^ this.groups.GetHashCode();
    }

    public static bool operator ==(GridCursor i1, GridCursor i2)
    {
        if ((object)i1 == null)
        {
            return (object)i2 == null;
        }

        return i1.IsSameAs(i2);
    }

    public static bool operator !=(GridCursor i1, GridCursor i2)
    {
        return !(i1 == i2);
    }

    #endregion Publics overrides

    internal int GetRowIndex()
    {
        return currentGroup;
    }

    internal int GetColumnIndex()
    {
        return currentOption;
    }
}
