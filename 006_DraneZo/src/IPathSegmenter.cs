/// <summary>
/// Declares a segmenter with begin and end calls, containment tests, appending and depth.
/// </summary>
internal interface IPathSegmenter
{
    void Begin();
    bool Contains(string name);
    bool Contains(float x, float y);
    void End();
    void Append(IPathSegmenter other);
    int GetDepth();
}
