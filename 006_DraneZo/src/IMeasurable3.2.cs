/// <summary>
/// Measurement contract giving width and height, each plain or for an oz context, plus depth, level
/// and visibility. Width is a double while height is an int.
/// </summary>
internal interface IMeasurable3 {
    double GetWidth();
    double GetWidthFor(oz context);
    int GetDepth();
    bool IsVisible();
    int GetHeight();
    int GetHeightFor(oz context);
    void SetDepth(int depth);
    int GetLevel();
}
