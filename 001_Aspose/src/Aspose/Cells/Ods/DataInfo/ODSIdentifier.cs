/*
 * Named identifiers such as pi, frame edges, stretch factors, stroke and fill flags and sizes;
 * Unknown is the zero value.
 */
namespace Aspose.Cells.Ods.DataInfo
{
    internal enum ODSIdentifier
    {
        Unknown,
        Pi,
        Left,
        Top,
        Right,
        Bottom,
        Xstretch,
        Ystretch,
        HasStroke,
        HasFill,
        Width,
        Height,
        Logwidth,
        Logheight
    }
}
