/// <summary>
/// Contract for an indexed, named box with float edge positions, width, height, opacity and
/// rotation, plus a visibility flag. Each of these is exposed as a getter and setter pair.
/// </summary>
internal interface IBoxElement
{
    /// <summary>
    /// Returns an IBoxElement so calls can be chained; the implementation decides whether it is the
    /// same instance.
    /// </summary>
    IBoxElement WithWidth(float width);
    int GetIndex();
    string GetName();
    float GetTop();
    void SetTop(float value);
    float GetRight();
    void SetRight(float value);
    float GetBottom();
    void SetBottom(float value);
    float GetLeft();
    void SetLeft(float value);
    float GetWidth();
    void SetWidth(float value);
    float GetHeight();
    void SetHeight(float value);
    float GetOpacity();
    void SetOpacity(float value);
    float GetRotation();
    void SetRotation(float value);
    bool IsVisible();
    void SetVisible(bool value);
}
