/// <summary>
/// An outline tree node that exposes its parent, level, title, open and bold state, color, action
/// and destination. It also gives doubles for left, top, zoom, width and height, and children keyed
/// by int in a dictionary.
/// </summary>
internal interface IOutlineNode2 {
    IOutlineNode2 GetParent();
    string GetTitle();
    int GetLevel();
    bool IsOpen();
    IPdfElement GetDestination();
    double GetLeft();
    bool IsBold();
    System.Collections.Generic.Dictionary<int, wpy> GetChildren();
    double GetTop();
    double GetZoom();
    IMatrix2D GetFirstChild();
    IMatrix2D GetLastChild();
    hiz GetAction();
    double GetWidth();
    double GetHeight();
    cpt GetColor();
    ITextMetrics3 GetChildAt(int index);
}
