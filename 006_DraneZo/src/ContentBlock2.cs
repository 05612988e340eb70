/// <summary>
/// Keeps a fragment's column width and row height with a HistoryStack owned by this block, plus a
/// style sheet, annotations and metadata that are created only on first request. HasContent reports
/// true only when each part that exists says it is complete, so a part never requested does not
/// hold it back. Visiting children and GetChildren both go to the history stack, which the
/// constructor creates and Clone replaces so that each copy has its own.
/// </summary>
internal sealed class ContentBlock2 : BoxFragment
{
    private ValueAccumulator annotations;
    private HistoryStack history;
    private BlockMetadata metadata;
    int rowHeight;
    int columnWidth;
    private BlockStyleSheet styleSheet;
    public ContentBlock2(int area, string mode, FragmentBox clip, int width, int height) : base(area, mode, clip)
    {
        columnWidth = width;
        rowHeight = height;
        history = new HistoryStack(this);
    }

    public BlockStyleSheet GetStyleSheet()
    {
        if (styleSheet == null)
        {
            styleSheet = new BlockStyleSheet();
        }

        return styleSheet;
    }

    public int GetColumnWidth()
    {
        return columnWidth;
    }

    public int GetRowHeight()
    {
        return rowHeight;
    }


    public HistoryStack GetChildren()
    {
        return history;
    }

    public bool HasContent()
    {
        // Annotations and metadata are checked only if already created, because their getters
        // would otherwise create empty ones just to test them.
        if (history != null && !history.CheckCompleted())
        {
            return false;
        }

        if (metadata != null && !metadata.IsComplete())
        {
            return false;
        }

        return annotations == null || annotations.IsComplete();
    }

    public ValueAccumulator GetAnnotations()
    {
        if (annotations == null)
        {
            annotations = new ValueAccumulator();
        }

        return annotations;
    }

    public BlockMetadata GetMetadata()
    {
        if (metadata == null)
        {
            metadata = new BlockMetadata();
        }

        return metadata;
    }

    public int GetFreeSpace()
    {
        var num = 0;
        var gsList = GetChildren().GetItems();
        for (int i = 0; i < gsList.Count - 1; i++)
        {
            num += gsList[i].GetSize();
        }

        return GetTotalSpace() - num;
    }

    public override void VisitChildren(IBoxModel elem)
    {
        if (GetChildren() != null)
        {
            GetChildren().Visit(elem);
        }
    }
    /// <summary>
    /// The clone gets a new HistoryStack built around the clone instead of keeping the one taken
    /// over from base.Clone, which was built around the original block.
    /// </summary>
    public override object Clone()
    {
        var clone = (ContentBlock2)base.Clone();
        clone.history = new HistoryStack(clone);
        return clone;
    }
}
