/// <summary>
/// Diagram content loader that holds one diagram-library FileFormatInfo value in private state.
/// </summary>
internal sealed class DiagramFormatHolder : ContentLoader<GalnoRas.Watermark.Contents.Diagram.DiagramContent>
{
    private Aspose.Diagram.FileFormatInfo formatInfo;
}
