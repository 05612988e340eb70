namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists last-line alignments, Auto at 0 through Justify at 6.
    /// </summary>
    internal enum TextAlignLast
    {
        Auto,
        Start,
        End,
        Left,
        Right,
        Center,
        Justify,
    }
}
