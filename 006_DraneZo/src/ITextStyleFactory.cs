/// <summary>
/// Creates a resource handle for a named style with a given color.
/// </summary>
[ExtensionKind((ElementKind)2)]
internal interface ITextStyleFactory
{
    IResourceHandle CreateStyle(string name, System.Drawing.Color color);
}
