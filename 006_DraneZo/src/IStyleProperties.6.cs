/// <summary>
/// Box style properties with settable left, top, right, bottom, width, height, depth and opacity
/// floats, plus visibility, an index and a label. WithScale returns an IStyleProperties for a given
/// scale.
/// </summary>
internal interface IStyleProperties
{
    IStyleProperties WithScale(float scale);
    int GetIndex();
    string GetLabel();
    float GetLeft();
    void SetLeft(float value);
    float GetTop();
    void SetTop(float value);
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
    float GetOpacity();
    void SetOpacity(float value);
    bool IsVisible();
    void SetVisible(bool visible);
}
