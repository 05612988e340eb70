/// <summary>
/// Renders a path, optionally with an explicit float width.
/// </summary>
internal interface IPathRenderer {
    void Render(IPathBuilder2 path);
    void Render(IPathBuilder2 path, float width);
}
