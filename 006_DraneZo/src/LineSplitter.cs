/// <summary>
/// Holds a display mode and some text, and renders them through a ContentWriter4 into a
/// StringWriter when ToString is called. Line mode writes the text as one value; Paragraph mode
/// splits it into lines and writes them as an array. Any other mode throws
/// InvalidOperationException.
/// </summary>
internal sealed class LineSplitter : PropertyBagBase
{
    private DisplayType splitMode;
    private string text;
    public LineSplitter(DisplayType a, string b)
    {
        this.SetSplitMode(a);
        this.SetText(b);
    }
    /// <summary>
    /// "\r\n" comes before "\n", so a CRLF counts as one break instead of leaving a stray "\r". A
    /// lone "\r" is not a separator.
    /// </summary>
    private static readonly string[] LineSeparators = new string[]{"\r\n", "\n\r", "\n"};
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal DisplayType GetSplitMode()
    {
        LineSplitter a = this;
        return a.splitMode;
    }
    private void SetSplitMode(DisplayType a)
    {
        this.splitMode = a;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal string GetText()
    {
        LineSplitter a = this;
        return a.text;
    }
    private void SetText(string a)
    {
        this.text = a;
    }
    public override string ToString()
    {
        ContentWriter4 b = default;
        DisplayType c = default;
        using (System.IO.StringWriter a = new System.IO.StringWriter())
        {
            ContentWriter4 e = new ContentWriter4(a, WriterFactory.Default);
            b = e;
            DisplayType f = GetSplitMode();
            c = f;
            if (c == DisplayType.Line)
            {
                b.dlja(this.GetText(), ContentWriter4.LineBreakMode.None);
            }
            else if (c == DisplayType.Paragraph)
            {
                // StringSplitOptions.None keeps empty lines, so "a\n\nb" becomes ["a", "", "b"].
                b.dljb(this.GetText().Split(LineSeparators, System.StringSplitOptions.None), ContentWriter4.LineBreakMode.None);
            }
            else
            {
                throw new System.InvalidOperationException();
            }
            // This call runs before the StringWriter's text is read.
            b.__nba0a7ad1cd52743deca5cbee();
            return a.ToString();
        }
    }
}
