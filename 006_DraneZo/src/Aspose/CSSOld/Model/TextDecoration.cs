namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists decoration lines one apart, None at 0 through Blink at 4, each a single choice.
    /// </summary>
    internal enum TextDecoration
    {
        None,
        Underline,
        Overline,
        LineThrough,
        Blink,
    }
}
