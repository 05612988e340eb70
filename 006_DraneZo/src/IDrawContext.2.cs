/// <summary>
/// Stateful drawing context that builds a list of TextRun items and tracks the settings applied to
/// them. Shape-adding methods each return the TextRun they create, and separate methods insert,
/// replace, find and remove runs in that list. Colors are passed as strings, while hpu styles can
/// be looked up by name. Boolean get and set pairs control visibility, locking, selection and text
/// attributes. Float values control geometry and scale. iuy listeners can be attached and detached.
/// Paired names such as PushState and PopState, BeginPath and ClosePath, and Begin and End are
/// declared, but the interface itself enforces no call order.
/// </summary>
internal interface IDrawContext
{
    string GetFillColor();
    void SetFillColor(string p0);
    string GetStrokeColor();
    void SetStrokeColor(string p0);
    string GetShadowColor();
    void SetShadowColor(string p0);
    void SetFont(Justification p0);
    TextRun AddArc(float p0, float p1, float p2, float p3, float p4, float p5, hpu p6);
    TextRun AddCircle(float p0, hpu p1, bool p2);
    TextRun AddRectangle(float p0, float p1, hpu p2, bool p3);
    TextRun AddLabel(float p0, float p1, string p2, hpu p3);
    void DrawText(string p0, hpu p1);
    TextRun AddImage(string p0, float p1, float p2, INodeFactory p3);
    TextRun AddImage(string p0, INodeFactory p1);
    TextRun AddCurve(float p0, float p1, float p2);
    TextRun AddCurve(float p0, float p1, float p2, float p3);
    void SetTextMode(gzm.gzn p0);
    void SetLineStyle(ok p0);
    void AddItems(System.Collections.Generic.List<TextRun> p0);
    TextRun InsertItem(bcf p0, TextRun p1);
    TextRun AddRange(System.Collections.Generic.IList<TextRun> p0);
    TextRun ReplaceRange(System.Collections.Generic.IList<TextRun> p0);
    TextRun FindItem(string p0);
    void RemoveItem(TextRun p0);
    hpu GetStyle(string p0);
    System.Collections.Generic.IDictionary<string, hpu> GetStyles();
    gzm GetCurrentLayer();
    gzm.gzn GetTextMode();
    zoq GetMatrix();
    int GetIndex();
    void SetIndex(int p0);
    System.Collections.Generic.List<TextRun> GetItems();
    mir GetCursor();
    int GetDepth();
    zzq GetTransform();
    float GetOpacity();
    System.Drawing.FontStyle GetFontStyle();
    void Reset();
    bool IsVisible();
    void SetVisible(bool p0);
    bool IsEnabled();
    void SetEnabled(bool p0);
    bool IsLocked();
    void SetLocked(bool p0);
    bool IsSelected();
    void SetSelected(bool p0);
    bool IsHighlighted();
    void SetHighlighted(bool p0);
    bool IsBold();
    void SetBold(bool p0);
    bool IsItalic();
    bool IsUnderlined();
    void SetUnderlined(bool p0);
    void PushState();
    void SetClipping(bool p0);
    void PopState();
    void Flush();
    void MoveCursor(float p0, float p1, bool p2);
    Justification GetFontFace();
    gzm GetLayer();
    void BeginPath();
    void ClosePath();
    Justification GetFont();
    void SetFontFace(Justification p0);
    void SetDashed(bool p0);
    hpu GetBrush();
    void SetBrush(hpu p0);
    void SetLayer(int p0, bool p1);
    void Fill();
    void Stroke();
    bool HasListeners();
    void AddListener(iuy p0);
    void RemoveListener(iuy p0);
    System.Collections.Generic.IList<TextRun> GetSelection();
    void Refresh();
    float GetLineWidth();
    void SetLineWidth(float p0);
    float GetMiterLimit();
    float GetSpacing();
    void SetSpacing(float p0);
    float GetScale();
    void SetScale(float p0);
    float GetFloatValue(string p0);
    void SetFloatValue(string p0, float p1);
    bool IsAntialiased();
    void SetAntialiased(bool p0);
    zoq GetOrigin();
    void SetOrigin(zoq p0);
    zoq GetOffset();
    void SetOffset(zoq p0);
    System.Drawing.SizeF GetSize();
    void SetSize(System.Drawing.SizeF p0);
    zoq GetCenter();
    bool IsCentered();
    void SetCentered(bool p0);
    System.Drawing.FontStyle GetTextStyle();
    void SetTextStyle(System.Drawing.FontStyle p0);
    void SetTextValue(string p0, bool p1);
    void SetTextSize(float p0, bool p1);
    void SetTextScale(float p0);
    void ApplyTextStyle(System.Drawing.FontStyle p0, bool p1);
    void SetTitle(string p0);
    void ResetStyle();
    void SetWrapped(bool p0);
    void RemoveChild(TextRun p0);
    void Begin();
    void End();
    void Commit();
    kjd GetBounds();
    bool IsEmpty();
    void SetEmpty(bool p0);
    void SetMargin(float p0, bool p1);
    void SetPadding(float p0);
    void ClearPadding();
    float GetX();
    float GetY();
    float GetZ();
    void SetPosition(jwr p0);
    gbr GetRotation();
    void SetRotation(gbr p0);
    bool IsRotated();
    bool Contains(zoq p0);
    bool IsOpen();
    void SetOpen(bool p0);
    tcj GetStart();
    tcj GetEnd();
    bool IsReversed();
    void SetReversed(bool p0);
    bool IsSmooth();
    void SetSmooth(bool p0);
    void Translate();
    void Scale();
    System.Collections.Generic.List<TextRun> FindItems(string p0, zoq p1);
    abac GetBlend();
    void SetBlend(abac p0);
}
