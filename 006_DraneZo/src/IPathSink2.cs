/// <summary>
/// Appends a built path, either without or with a float width.
/// </summary>
internal interface IPathSink2
{
    void AppendPath(IPathBuilder4 builder);
    void AppendPath(IPathBuilder4 builder, float width);
}
