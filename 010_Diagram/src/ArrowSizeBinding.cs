using Aspose.Diagram;

/// <summary>
/// Synchronizes arrow sizes of an ArrowSizeStyle with the cells of a shape
/// </summary>
internal sealed class ArrowSizeBinding : ProcessorBase
{
    /// <summary>
    /// An ArrowSizeStyle
    /// </summary>
    private ArrowSizeStyle style;

    /// <summary>
    /// Initializes a new instance of the <see cref="ArrowSizeBinding" /> class.
    /// </summary>
    /// <param name="atts">An ArrowSizeStyle</param>
    /// <param name="arrowSizeShape"> A cell set</param>
    public ArrowSizeBinding(ArrowSizeStyle atts, DisposableBase arrowSizeShape) : base(atts.GetStyleLink(), arrowSizeShape)
    {
        // The base receives the style link and the cell set; the style itself is kept for
        // OnProcess to write into.
        this.style = atts;
    }

    /// <summary>
    /// Synchronizes arrow sizes of the style with the cells of the shape
    /// </summary>
    protected override void OnProcess()
    {
        // Width and height reads pass the current style value as the second argument of getIntF.
        this.style.SetBeginWidth(this.GetSource().getIntF(StringTable.GetString2(-231360541), this.style.GetBeginWidth()));
        this.style.SetBeginHeight(this.GetSource().getIntF(StringTable.GetString2(-231437232), this.style.GetBeginHeight()));
        // Size reads pass -1 as a marker for a missing cell, which leaves the style value as it is;
        // any other result is cast to ArrowSizeValue whether or not a member has that number.
        int beginSize = this.GetSource().getIntF("BeginArrowSize", -1);
        if (beginSize != -1)
        {
            this.style.SetBeginSize((ArrowSizeValue)beginSize);
        }
        this.style.SetEndWidth(this.GetSource().getIntF(StringTable.GetString2(-231344791), this.style.GetEndWidth()));
        int endSize = this.GetSource().getIntF("EndArrowSize", -1);
        if (endSize != -1)
        {
            this.style.SetEndSize((ArrowSizeValue)endSize);
        }
        this.style.SetEndHeight(this.GetSource().getIntF(StringTable.GetString2(-231445777), this.style.GetEndHeight()));
    }
}
