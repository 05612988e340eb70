/// <summary>
/// Adds text or coordinate pairs through TryAdd, which reports success, and copies from another
/// buffer.
/// </summary>
internal interface ITextBuffer3
{
    void Begin();
    bool TryAdd(string text);
    bool TryAdd(float x, float y);
    void End();
    void CopyFrom(ITextBuffer3 other);
    int GetLength();
}
