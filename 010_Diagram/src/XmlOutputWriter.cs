/// <summary>
/// Adds typed attribute writers to XmlDocumentWriter. Each one formats its value with
/// ValueFormatter and writes the text as a named attribute. Compound values are wrapped in square
/// brackets, and their formatted parts are joined with no separator added by this code. Every
/// writer is marked ConditionalWriteAttribute(true).
/// </summary>
internal sealed class XmlOutputWriter : XmlDocumentWriter {
    /// <summary>
    /// leaveOpen is passed to the base unchanged. The second constructor omits encoding and leaves
    /// that choice to the base.
    /// </summary>
    public XmlOutputWriter(System.IO.Stream stream, System.Text.Encoding encoding, bool leaveOpen) : base(stream, encoding, leaveOpen) {
    }

    public XmlOutputWriter(System.IO.Stream stream, bool leaveOpen) : base(stream, leaveOpen) {
    }

    [ConditionalWriteAttribute(true)]
    public void WriteDouble(string name, double value) {
        // Doubles use the compact formatter, while every float part in this class goes through the
        // rounding formatter.
        this.WriteNamedAttribute(name, ValueFormatter.FormatDoubleCompact(value));
    }

    [ConditionalWriteAttribute(true)]
    public void WriteFloat(string name, float value) {
        this.WriteNamedAttribute(name, ValueFormatter.FormatFloatRound(value));
    }

    [ConditionalWriteAttribute(true)]
    public void WriteColor(string name, ArgbColor color) {
        // The color is written as its integer ARGB value, formatted by FormatIntStyleSeven, inside
        // brackets.
        this.WriteNamedAttribute(name, string.Format("[{0}]", ValueFormatter.FormatIntStyleSeven(color.ToArgb())));
    }

    [ConditionalWriteAttribute(true)]
    public void WriteFloatPair(string name, float first, float second) {
        string text = string.Format("[{0}{1}]", ValueFormatter.FormatFloatRound(first), ValueFormatter.FormatFloatRound(second));
        this.WriteNamedAttribute(name, text);
    }

    [ConditionalWriteAttribute(true)]
    public void WriteRectangle(string name, System.Drawing.RectangleF rect) {
        // The parts are written in the order X, Y, Width, Height.
        string text = string.Format("[{0}{1}{2}{3}]", ValueFormatter.FormatFloatRound(rect.X), ValueFormatter.FormatFloatRound(rect.Y), ValueFormatter.FormatFloatRound(rect.Width), ValueFormatter.FormatFloatRound(rect.Height));
        this.WriteNamedAttribute(name, text);
    }

    [ConditionalWriteAttribute(true)]
    public void WriteMatrix(string name, TransformMatrix matrix) {
        // The six matrix components are written in the order ymn, ymo, ymp, ymq, ymr, yms.
        string text = string.Format("[{0}{1}{2}{3}{4}{5}]", ValueFormatter.FormatFloatRound(matrix.ymn()), ValueFormatter.FormatFloatRound(matrix.ymo()), ValueFormatter.FormatFloatRound(matrix.ymp()), ValueFormatter.FormatFloatRound(matrix.ymq()), ValueFormatter.FormatFloatRound(matrix.ymr()), ValueFormatter.FormatFloatRound(matrix.yms()));
        this.WriteNamedAttribute(name, text);
    }
}
