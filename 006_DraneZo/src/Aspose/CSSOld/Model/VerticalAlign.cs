namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists vertical alignments: eight keywords from Baseline at 0, then Percentage 8 and Length
    /// 9.
    /// </summary>
    internal enum VerticalAlign
    {
        Baseline,
        Sub,
        Super,
        Top,
        TextTop,
        Middle,
        Bottom,
        TextBottom,
        Percentage,
        Length,
    }
}
