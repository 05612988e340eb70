/// <summary>
/// Document2 subclass that keeps another Document2 in its Inner field.
/// </summary>
internal sealed class DocumentWrapper : global::Document2
{
    internal global::Document2 Inner;
}
