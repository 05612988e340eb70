/// <summary>
/// Strokes, fills or clips an oxh path with an aab paint.
/// </summary>
internal interface IPathPainter
{
    void Stroke(oxh path, aab paint);
    void Fill(oxh path, aab paint);
    void Clip(oxh path, aab paint);
}
