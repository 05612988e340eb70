/// <summary>
/// Carries a named, leveled box: top, left, right, bottom, width, height, depth and spacing, each
/// readable and writable, plus a visibility flag. Scale takes a float factor and returns another
/// ILayoutMetrics.
/// </summary>
internal interface ILayoutMetrics
{
    ILayoutMetrics Scale(float factor);

    int GetLevel();

    string GetName();

    float GetTop();

    void SetTop(float value);

    float GetLeft();

    void SetLeft(float value);

    float GetRight();

    void SetRight(float value);

    float GetBottom();

    void SetBottom(float value);

    float GetWidth();

    void SetWidth(float value);

    float GetHeight();

    void SetHeight(float value);

    float GetDepth();

    void SetDepth(float value);

    float GetSpacing();

    void SetSpacing(float value);

    bool IsVisible();

    void SetVisible(bool value);
}
