namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists ruby text alignments, Auto at 0 through LineEdge at 6.
    /// </summary>
    internal enum RubyAlign
    {
        Auto,
        Left,
        Center,
        Right,
        DistributeLetter,
        DistributeSpace,
        LineEdge,
    }
}
