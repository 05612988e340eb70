/// <summary>
/// Size contract with a double width and an int height, each also offered with a qfn context
/// overload, plus column count, visibility and a settable depth.
/// </summary>
internal interface IDimensionProvider
{
    double GetWidth();
    double GetWidth(qfn context);
    int GetColumnCount();
    bool IsVisible();
    int GetHeight();
    int GetHeight(qfn context);
    void SetDepth(int depth);
    int GetDepth();
}
