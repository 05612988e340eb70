/// <summary>
/// A page element node exposing layout, font info with a fallback, anchor, properties, angle,
/// target, orientation and spacing. Visible and dirty flags can be set; locked and floating can
/// only be read.
/// </summary>
internal interface IPageElement : IDocumentNode {
    IDocumentNode4 GetLayout();
    IDrawingContext GetFontInfo();
    void SetFontInfo(IDrawingContext fontInfo);
    PdfArray GetAnchor();
    IObjectDictionary GetProperties();
    double GetAngle();
    IPatternSet GetTarget();
    IPageMargins GetOrientation();
    IUnitLabel GetSpacing();
    IDrawingContext GetFallbackFont();
    bool IsVisible();
    void SetVisible(bool value);
    bool IsLocked();
    bool IsFloating();
    bool IsDirty();
    void SetDirty(bool value);
}
