/// <summary>
/// Path data that can be cleared, validated against a string, tested for a point, closed, extended
/// with another path, and counted by segments.
/// </summary>
internal interface IPathData2
{
    void Clear();

    bool IsValid(string data);

    bool ContainsPoint(float x, float y);

    void Close();

    void Append(IPathData2 path);

    int GetSegmentCount();
}
