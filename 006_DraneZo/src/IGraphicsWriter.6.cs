/// <summary>
/// Writes a named string value into a graphics context, either normally or as an overlay.
/// </summary>
internal interface IGraphicsWriter
{
    void Write(string name, string value, IGraphicsContext2 context);
    void WriteOverlay(string name, string value, IGraphicsContext2 context);
}
