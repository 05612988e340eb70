/// <summary>
/// Writes a primitive within a layout context.
/// </summary>
internal interface IWriterTarget
{
    void Write(ILayoutContext context, IPrimitive primitive);
}
