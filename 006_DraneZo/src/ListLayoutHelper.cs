/// <summary>
/// Joins and positions the layout lines held in a ComponentState. Arrange walks the layers and
/// skips empty lines. For each remaining line, TryMerge checks whether its first row can attach to
/// the previous non-empty line's trailing row, and single-row lines are folded into that previous
/// line by MergeRun. Arrange then shifts table cells and sets each row's RelativeTop. CanJoin
/// decides joins from child counts, vertical overlap and the rows' containers.
/// </summary>
internal sealed class ListLayoutHelper : DynamicMemberBase
{
    public ListLayoutHelper()
    {
        ListLayoutHelper.Initialize(this);
    }

    protected static void Initialize(ListLayoutHelper helper)
    {
    }

    public static void MergeRun(ComponentState state, GridLayout3 target, GridLayout3 source)
    {
        // Move all atoms.
        DynamicArray<object> atoms = source.Style.GetAtoms();
        for (int i = 0; i < atoms.Count; i++)
        {
            object atom = atoms[i];

            // Add to new parent line.
            target.Style.GetAtoms().Add(atom);
        }

        // Move all words.
        DynamicArray<object> words = source.Style.GetWords();
        for (int i = 0; i < words.Count; i++)
        {
            object word = words[i];

            // Add to new parent line.
            target.Style.GetWords().Add(word);
        }

        // Removing the owner along with the layer keeps state.Owners aligned with the layer list,
        // which Arrange indexes with the same i.
        state.Owners.Remove(source.GetOwner());
        state.GetLayers().Remove(source);
    }

    /// <summary>
    /// True when the current line has no rows, or when a previous line exists and has none; either
    /// way Arrange skips the current line.
    /// </summary>
    public static bool IsEmptyOrLast(GridLayout3 previous, GridLayout3 current)
    {
        GridLayout3 line = current;
        if (line.Rows.Count == 0)
        {
            return true;
        }

        if (previous == null)
        {
            return false;
        }

        return previous.Rows.Count == 0;
    }

    public static void Arrange(ComponentState state)
    {
        // nextLine and nextIndex hold the last processed non-empty line and its layer index.
        GridLayout3 nextLine = null;
        int nextIndex = 0;
        int i = 0;
        while (i < state.GetLayers().Count)
        {
            var currLine = (GridLayout3)state.GetLayers()[i];
            // Current line is a blank line.
            if (IsEmptyOrLast(nextLine, currLine))
            {
                i++;
            }
            else
            {
                if (i != 0 && nextLine != null && TryMerge(nextLine, currLine))
                {
                    nextLine.GetOwner().IsEnabled = false;
                    nextLine.GetOwner().Box.Bottom = nextLine.MaxSubscript;

                    if (currLine.Rows.Count == 1)
                    {
                        MergeRun(state, nextLine, currLine);
                        currLine = nextLine;
                        // The merged line was removed, step back to the line it was merged into.
                        i = nextIndex;
                    }
                }

                // Owners is indexed by layer index, so after a merge this uses the target line's
                // owner.
                ListLayoutHelper.AdjustOffset((PageLayout5)state.Owners[i], currLine);

                // Each atom height position correction.
                DynamicArray<object> rows = currLine.Rows;
                for (int j = 0; j < rows.Count; j++)
                {
                    var atom = (Command)rows[j];
                    // Each row's top becomes relative to the line owner's height.
                    atom.RelativeTop = atom.Top - currLine.GetOwner().GetHeight();
                }

                nextIndex = i;
                i++;
                nextLine = currLine;
            }
        }
    }

    /// <summary>
    /// When the trailing row is a placeholder, the row before it is used, which requires at least
    /// two rows. On success, the current line's first row is attached to that row before returning
    /// true.
    /// </summary>
    public static bool TryMerge(GridLayout3 previous, GridLayout3 current)
    {
        Command aAtom = previous.GetTrailingRow();
        if (aAtom.IsPlaceholder())
        {
            aAtom = (Command)previous.Rows[previous.Rows.Count - 2];
        }

        Command bAtom = current.GetFirstRow();
        if (ListLayoutHelper.CanJoin(aAtom, bAtom))
        {
            // should merge
            bAtom.AttachTo(aAtom);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The threshold is BaseOffset plus twice the lower container's descent plus 1. For example,
    /// BaseOffset 10 and descent 3 give 17, so an upper Bottom of 18 counts as overlapping.
    /// </summary>
    public static bool IsOverlapping(Command upper, Command lower)
    {
        double diff = Dimensions2.BaseOffset
                     + lower.GetContainer().GetDescent() * 2
                     + 1;

        return diff
                     < (upper.HasUpperAnchor() ? upper.Rect.UpperBound : upper.Bottom);
    }

    public static bool HasNoChildren(Command atom)
    {
        if (atom == null)
        {
            return true;
        }

        return atom.Children.Count == 0;
    }

    /// <summary>
    /// Rows that are null, childless or overlapping never join. Otherwise a Standard join kind or
    /// conflicting pairs between the containers allows the join.
    /// </summary>
    public static bool CanJoin(Command upper, Command lower)
    {
        if (HasNoChildren(upper) || HasNoChildren(lower))
        {
            return false;
        }

        if (ListLayoutHelper.IsOverlapping(upper, lower))
        {
            return false;
        }

        if (PathAnalyzer.ResolveJoinKind(upper.GetEndContainer(), lower.GetContainer()) == ChannelMode2.Standard)
        {
            return true;
        }
        else if (PathAnalyzer.HasConflictingPairs(upper.GetEndContainer(), lower.GetContainer()))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Acts only on table containers whose first cell cluster exists. If the first row has an
    /// attachment, it moves by Extent minus the cluster offset; otherwise Shift becomes Extent -
    /// Offset - Width, for example 50 - 20 - 10 = 20.
    /// </summary>
    public static void AdjustOffset(PageLayout5 owner, GridLayout3 line)
    {
        if (line.GetContainer() != null && line.GetContainer().IsTable)
        {
            Cluster cluster = (Cluster)line.GetContainer().GetCells().Items[0];
            if (cluster != null)
            {
                if (((Command)line.Rows[0]).Attachment != null)
                {
                    ((Command)line.Rows[0]).Attachment.MoveBy(owner.Extent - cluster.Offset);
                    return;
                }

                cluster.Shift = owner.Extent - cluster.Offset - owner.GetWidth();
            }
        }
    }
}
