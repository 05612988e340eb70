/// <summary>
/// Holds a status-change handler, a TextWriter and a text Encoding, each read and replaced through
/// a pair of same-named methods; setting the handler overwrites any earlier one instead of adding
/// to it.
/// </summary>
internal sealed class LogSink
{

    private System.EventHandler<StatusEventArgs> statusChanged;

    private System.IO.TextWriter writer;

    private System.Text.Encoding textEncoding;

    internal System.EventHandler<StatusEventArgs> StatusChanged()
    {
        return statusChanged;
    }

    internal void StatusChanged(System.EventHandler<StatusEventArgs> value)
    {
        statusChanged = value;
    }

    public System.IO.TextWriter Writer()
    {
        return writer;
    }

    public void Writer(System.IO.TextWriter value)
    {
        writer = value;
    }

    public System.Text.Encoding TextEncoding()
    {
        return textEncoding;
    }

    public void TextEncoding(System.Text.Encoding value)
    {
        textEncoding = value;
    }
}
