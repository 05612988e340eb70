/// <summary>
/// Contract for a buffer that can be cleared, searched for text or a point, flushed, copied from
/// another buffer and measured.
/// </summary>
internal interface IBuffer
{
    void Clear();
    bool Contains(string value);
    bool ContainsPoint(float x, float y);
    void Flush();
    void CopyFrom(IBuffer source);
    int GetLength();
}
