/// <summary>
/// Path writer over a render surface: begins, closes and ends paths, fills, strokes and flushes,
/// reads points, adds indexed commands, sets the font size and shows text, optionally vertical.
/// </summary>
internal interface IPathWriter : IRenderSurface
{
    PathPoint GetCurrentPoint();
    int GetPointCount();
    PathPoint GetPoint(int index);
    void BeginPath();
    void ClosePath();
    void Fill();
    void Stroke();
    void SetFontSize(int size);
    void Flush();
    void AddCommand(int index, PathCommandKind kind);
    void EndPath();
    void ShowText(char[] characters, int[] codes, int[] widths, bool vertical);
}
