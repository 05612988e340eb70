internal sealed class AdvanceOperator : FormulaNode
{
    private IndexRange _range;

    /// <summary>
    /// Instances are made only through this factory, as the constructor is private.
    /// </summary>
    internal static AdvanceOperator Create20(
        Exporter exporter,
        TextBuffer buffer,
        IndexRange range)
    {
        return new AdvanceOperator(exporter, buffer, range);
    }
    #region Properties

    public override IndexRange GetSettings() => this._range;

    #endregion

    #region Constructors and Destructors
    /// <summary>
    /// Initializes a new instance of the class
    ///   <see cref="AdvanceOperator"/> that keeps its own copy of the range.
    /// </summary>
    /// <param name="exporter">The exporter this instance works with.</param>
    /// <param name="buffer">The text buffer the range refers to.</param>
    /// <param name="range">The initial range.</param>
    private AdvanceOperator(Exporter exporter, TextBuffer buffer, IndexRange range)
        : base(exporter, buffer, range)
    {
        // This copy is what Advance changes and GetSettings returns; the range passed to the base
        // is left as it was.
        this._range = range;
    }
    #endregion

    #region Methods

    /// <summary> Extends the range by one.</summary>
    public void Advance()
    {
        // Same as Advance(1), so each call adds one to the length.
        this.Advance(1);
    }

    /// <summary> Extends the range by the provided amount.</summary>
    /// <param name="count"> The amount to extend the range by.
    /// </param>
    public void Advance(int count)
    {
        // The start stays fixed and only the length grows; a negative count shrinks it, and no
        // bound against the buffer is checked here.
        this._range = new IndexRange(this._range.GetStart(), this._range.GetLength() + count);
    }
    #endregion
}
