/// <summary>
/// Lays out a PDF graphics context with a renderer, returning a data reader.
/// </summary>
[jcd((oad)2)]
internal interface ILayoutEngine2
{
    IDataReader Layout(IPdfGraphicsContext context, IRenderer renderer);
}
