/// <summary>
/// Style metric set with a rank and a name. It has settable float left, right, top, bottom,
/// spacing, indent, padding and border width, a hidden flag, and WithScale, which takes a float and
/// returns an IStyleMetrics.
/// </summary>
internal interface IStyleMetrics
{
    IStyleMetrics WithScale(float scale);
    int GetRank();
    string GetName();
    float GetLeft();
    void SetLeft(float value);
    float GetRight();
    void SetRight(float value);
    float GetTop();
    void SetTop(float value);
    float GetBottom();
    void SetBottom(float value);
    float GetSpacing();
    void SetSpacing(float value);
    float GetIndent();
    void SetIndent(float value);
    float GetPadding();
    void SetPadding(float value);
    float GetBorderWidth();
    void SetBorderWidth(float value);
    bool IsHidden();
    void SetHidden(bool hidden);
}
