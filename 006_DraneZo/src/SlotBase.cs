/// <summary>
/// Wraps a layout box and caches measurements taken when it is built: size from MeasureExtent,
/// depth from the line count, line height from the bounds height, and a baseline from the nearest
/// ContentElement ancestor or else the font ascent. Offset and level live in fields, while the
/// index reads and writes the box's vertical offset directly. GetEnd is level plus size and
/// GetExtent is offset plus line height, so callers must set level and offset before reading them.
/// </summary>
internal abstract class SlotBase
{
    /// <summary>
    /// The layout box this slot wraps.
    /// </summary>
    private LayoutBox8 source;

    /// <summary>
    /// Measured once in the constructor and never changed afterwards by this class.
    /// </summary>
    private int size;

    private int lineHeight;

    private int offset;

    private int level;

    private int baseline;

    private int depth;

    /// <summary>
    /// The nearest content element above the layout box.
    /// </summary>
    private ContentElement parent;

    /// <summary>
    /// Initializes a new instance of the <see cref="SlotBase"/> class.
    /// </summary>
    public SlotBase(LayoutBox8 box)
    {
        this.source = box;
        this.size = box.MeasureExtent();
        this.depth = box.GetLineCount();
        this.lineHeight = this.source.GetBounds().GetHeight();
        // A bounds height of zero falls back to the style's line height.
        if (this.lineHeight == 0)
        {
            this.lineHeight = this.source.GetStyle().GetLineHeight();
        }

        // When a ContentElement ancestor exists its baseline offset wins, and the return skips the
        // font-ascent fallback.
        this.parent = this.FindParent(box);
        if (this.parent != null)
        {
            this.baseline = this.parent.GetBaselineOffset();
            return;
        }

        this.baseline = box.GetPlan().GetFont().GetMetrics().GetAscent();
    }

    /// <summary>
    /// Gets the layout box this slot wraps.
    /// </summary>
    public LayoutBox8 GetSource()
    {
        return this.source;
    }

    /// <summary>
    /// Gets the nearest content element above the layout box.
    /// </summary>
    internal ContentElement GetParent()
    {
        return this.parent;
    }

    internal virtual void ApplyOffset(SlotBase other, int first, int second)
    {
    }

    public int GetOffset()
    {
        return this.offset;
    }

    public void SetOffset(int value)
    {
        this.offset = value;
    }

    public int GetIndex()
    {
        return this.source.GetVerticalOffset();
    }

    public void SetIndex(int value)
    {
        this.source.SetVerticalOffset(value);
    }

    public int GetLevel()
    {
        return this.level;
    }

    public void SetLevel(int value)
    {
        this.level = value;
        // Level is written through to the box's baseline offset as well as kept in the field.
        this.source.SetBaselineOffsetValue(value);
    }

    public int GetSize()
    {
        return this.size;
    }

    public int GetLineHeight()
    {
        return this.lineHeight;
    }

    /// <summary>
    /// For example, level 10 and size 25 give an end of 35.
    /// </summary>
    public int GetEnd()
    {
        return this.level + this.size;
    }

    public int GetExtent()
    {
        return this.offset + this.lineHeight;
    }

    public int GetBaseline()
    {
        return this.baseline;
    }

    public void SetBaseline(int value)
    {
        this.baseline = value;
    }

    internal int GetDepth()
    {
        return this.depth;
    }

    /// <summary>
    /// Recurses up from the node's parent, so the node itself is never returned; the result is null
    /// once a node has no parent.
    /// </summary>
    private ContentElement FindParent(ILayoutNode2 node)
    {
        ILayoutNode2 next = node.GetParent();
        if (next == null)
        {
            return null;
        }

        ContentElement content = next as ContentElement;
        if (content != null)
        {
            return content;
        }

        return this.FindParent(next);
    }
}
