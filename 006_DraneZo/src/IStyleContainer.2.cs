/// <summary>
/// Holds font, brush, opacity and visibility settings plus StyleItem entries that can be added one
/// at a time or as a list, and removed; it also exposes a StyleLayout.
/// </summary>
internal interface IStyleContainer
{
    StyleValue GetFont();
    void SetFont(StyleValue font);
    StyleValue GetBrush();
    void SetBrush(StyleValue brush);
    float GetOpacity();
    void SetOpacity(float opacity);
    bool IsVisible();
    void SetVisible(bool visible);
    void AddRange(System.Collections.Generic.List<StyleItem> items);
    void Add(StyleItem item);
    StyleLayout GetLayout();
    void Remove(StyleItem item);
}
