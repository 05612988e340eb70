/// <summary>
/// Rectangle contract with paired getters and setters for position, size and each edge, plus a
/// visibility flag, a count and a label. Scale takes a float factor and hands back an IBox, so
/// callers should use the returned box.
/// </summary>
internal interface IBox {
    IBox Scale(float factor);
    int GetCount();
    string GetLabel();
    float GetX();
    void SetX(float value);
    float GetY();
    void SetY(float value);
    float GetWidth();
    void SetWidth(float value);
    float GetHeight();
    void SetHeight(float value);
    float GetTop();
    void SetTop(float value);
    float GetLeft();
    void SetLeft(float value);
    float GetRight();
    void SetRight(float value);
    float GetBottom();
    void SetBottom(float value);
    bool IsVisible();
    void SetVisible(bool visible);
}
