using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Text)]
internal abstract class TextOperatorBase : RenderProcessorBase
{
    private readonly TextBuffer _buffer;

    private IndexRange _range;

    #region Constructors and Destructors

    /// <summary>
    /// The range is stored through SetPosition; it is not checked against the buffer's length.
    /// </summary>
    protected TextOperatorBase(Exporter exporter, TextBuffer buffer, IndexRange range)
        : base(exporter)
    {
        this._buffer = buffer;
        this.SetPosition(range);
    }
    #endregion

    #region Properties

    /// <summary>
    /// Despite its name, this returns the text buffer given to the constructor.
    /// </summary>
    public virtual TextBuffer Encoder() => this._buffer;

    public virtual IndexRange Position() => this._range;

    private void SetPosition(IndexRange value)
    {
        this._range = value;
    }
    #endregion

    #region Methods
    /// <summary>
    ///   Gets the text of the buffer that lies in the current range.</summary>
    public string Format() => this.Encoder().GetText(this.Position());
    #endregion

    #region Overrides
    /// <summary> Writes the text of the current range to the writer.</summary>
    /// <param name="writer">The writer to write to.</param>
    protected override void WriteChildren(NotifyingTextWriter writer)
    {
        // Writes only the text in the range; the rest of the buffer is never written here.
        writer.Write(this.Format());
    }
    #endregion
}
