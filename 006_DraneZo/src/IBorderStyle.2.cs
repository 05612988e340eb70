/// <summary>
/// COM-visible border style with get and set pairs for color and float width.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Binding(DomVersion.Level3)]
internal interface IBorderStyle {
    System.Drawing.Color GetColor();
    void SetColor(System.Drawing.Color color);
    float GetWidth();
    void SetWidth(float width);
}
