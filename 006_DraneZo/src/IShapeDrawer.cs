/// <summary>
/// Draws into a path sink, with or without a float scale.
/// </summary>
internal interface IShapeDrawer
{
    void Draw(IPathSink sink);

    void Draw(IPathSink sink, float scale);
}
