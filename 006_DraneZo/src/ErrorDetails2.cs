using System.Runtime.InteropServices;

/// <summary>
/// Holds either a text message or a source report, depending on which constructor ran; the other
/// field stays null.
/// </summary>
[ComVisible(true)]
[ScopeAttribute(ElementKind.Interface)]
internal sealed class ErrorDetails2
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ErrorDetails2"/> class.
    /// </summary>
    /// <param name="source">The source report.</param>
    public ErrorDetails2(StatusReport source)
    {
        // Only the source is set here; GetText returns null for details built this way.
        this.SetSource(source);
    }
    private string _text;
    /// <summary>
    /// Initializes a new instance of the <see cref="ErrorDetails2"/> class.
    /// </summary>
    /// <param name="value">The text value.</param>
    public ErrorDetails2(string value)
    {
        // Only the text is set here; GetSource returns null for details built this way.
        this.SetText(value);
    }

    /// <summary>
    /// Gets the text.
    /// </summary>
    /// <returns>Return String value.</returns>
    public string GetText()
    {
        return this._text;
    }

    private void SetText(string value)
    {
        this._text = value;
    }
    private StatusReport _source;
    /// <summary>
    /// Gets the source report.
    /// </summary>
    /// <returns>Return source value.</returns>
    public StatusReport GetSource()
    {
        return this._source;
    }

    private void SetSource(StatusReport value)
    {
        this._source = value;
    }
}
