/*
 * Declares the context that content processing reads and changes: scaling, colours, text
 * encodings, fonts, clipping, the matrix, graphics, layout and pipeline state, shading, the
 * current path, a byte buffer and rendering quality switches. Many settings come as getter and
 * setter pairs, and grouping members come as twins such as SaveState and RestoreState or
 * BeginGroup and EndGroup. Colour and encoding accessors take a flag that picks the stroke or
 * output side. The interface holds no code, so all behaviour belongs to its implementers.
 */
using System.Collections.Generic;

internal interface ContentContext {
    fqq GetResources();
    bool Contains(IStorable item);
    void SetHorizontalScale(float value, bool relative);
    void SetVerticalScale(float value, bool relative);
    void SaveState();
    void RestoreState();
    void BeginGroup();
    void EndGroup();
    void BeginMarkedContent();
    void EndMarkedContent();
    void BeginCompatibility();
    void EndCompatibility();
    void ClosePath();
    void ClearPath();
    void Flush();
    void Read(int count);
    void Skip(int count);
    void SetClipping(bool enabled);
    IDrawingState GetDrawingState();
    zlx GetColor(bool stroke);
    void SetColor(zlx color, bool stroke);
    System.Text.Encoding GetEncoding(bool output);
    void SetEncoding(System.Text.Encoding encoding, bool output);
    zlx GetStrokeColor();
    void SetStrokeColor(zlx color);
    zlx GetFillColor();
    void SetFillColor(zlx color);
    bool HasText();
    fqr GetCurrentFont();
    void SetCurrentFont(fqr font);
    /// <summary>
    /// Fonts are chosen here by integer id, the key type of the dictionary GetFonts returns, while
    /// GetFontStack holds the fqr objects themselves.
    /// </summary>
    void PushFont(int fontId);
    void SelectFont(int fontId);
    void PopFont();
    void ResetFonts();
    IDictionary<int, fqr> GetFonts();
    Stack<fqr> GetFontStack();
    void SetRenderingMode(int mode);
    int GetPageIndex();
    void SetPageIndex(int index);
    bool IsInverted();
    void SetInverted(bool inverted);
    IBox GetBox();
    void SetBox(IBox box);
    void AddHitTarget(HitTarget target);
    int GetLevel();
    void SetLevel(int level);
    xma GetMatrix();
    void SetMatrix(xma matrix);
    IGraphicsState2 GetGraphicsState();
    void SetGraphicsState(IGraphicsState2 state);
    IPipelineConfig GetPipelineConfig();
    void SetPipelineConfig(IPipelineConfig config);
    void SetStage(int stage);
    void AppendData(byte[] data, int length, bool isFinal);
    void SetStrict(bool strict);
    abqk GetOptions();
    void SetMode(int mode);
    void SetKnockout(bool knockout);
    void AddOperator(gxf op);
    uc GetShading();
    void SetShading(uc shading);
    mmx GetPath();
    ILayoutState GetLayoutState();
    byte[] GetBuffer();
    void SetBuffer(byte[] buffer);
    void SetColorComponents(int count);
    void SetOverprint(bool overprint);
    bool IsOverprint();
    nso GetTransparencyGroup();
    void SetAntialiasing(bool enabled);
    void SetSmoothing(bool enabled);
    void SetQuality(int quality);
    void BeginText();
}
