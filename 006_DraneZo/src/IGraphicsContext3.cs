/*
 * Graphics state and output contract for a drawing context. It covers transforms, path and text
 * operations, fonts, encodings, styles, clipping, layers and raw byte output. State is saved in
 * several ways: Save and Restore, PushState and PopState, and a ColorState2 stack that is exposed
 * together with a map keyed by int and with TrimStack. Most settings come as getter and setter
 * pairs.
 */
using System.Collections.Generic;
using System.Text;

internal interface IGraphicsContext3
{
    ScriptHostBase GetBrush();
    bool Contains(IBinaryData data);
    /// <summary>
    /// SetScale and SetRotation each take a relative flag beside the value.
    /// </summary>
    void SetScale(float value, bool relative);
    void SetRotation(float angle, bool relative);
    void Save();
    void Restore();
    void BeginPath();
    void ClosePath();
    void Fill();
    void Stroke();
    void BeginText();
    void EndText();
    void ClipPath();
    void ResetTransform();
    void Flush();
    void SetLineWidth(int width);
    void SetOpacity(int opacity);
    void SetAntiAlias(bool enabled);
    IStyleSetter GetFontState();
    /// <summary>
    /// GetFont, SetFont, GetEncoding and SetEncoding all take an inherited flag that selects which
    /// font or encoding is meant.
    /// </summary>
    TextRun2 GetFont(bool inherited);
    void SetFont(TextRun2 font, bool inherited);
    Encoding GetEncoding(bool inherited);
    void SetEncoding(Encoding encoding, bool inherited);
    TextRun2 GetTextStyle();
    void SetTextStyle(TextRun2 style);
    TextRun2 GetStrokeStyle();
    void SetStrokeStyle(TextRun2 style);
    bool IsEnabled();
    ColorState2 GetTransform();
    void SetTransform(ColorState2 transform);
    void SetMarginLeft(int value);
    void SetMarginTop(int value);
    void PushState();
    void PopState();
    IDictionary<int, ColorState2> GetStateMap();
    Stack<ColorState2> GetStateStack();
    void TrimStack(int depth);
    int GetCount();
    void SetCount(int count);
    bool IsVisible();
    void SetVisible(bool visible);
    IDrawingState2 GetClipRegion();
    void SetClipRegion(IDrawingState2 region);
    void AddHandler(WordBlock handler);
    int GetIndex();
    void SetIndex(int index);
    ChartGroup GetLayer();
    void SetLayer(ChartGroup layer);
    IShape GetBlend();
    void SetBlend(IShape blend);
    IStreamState GetShadow();
    void SetShadow(IStreamState shadow);
    void SetDash(int dash);
    /// <summary>
    /// WriteBytes takes the array, a count and a flush flag, while GetBytes and SetBytes work on
    /// whole arrays.
    /// </summary>
    void WriteBytes(byte[] data, int count, bool flush);
    void SetStrokeEnabled(bool enabled);
    IGraphicsState4 GetGraphicsState();
    void SetMarginBottom(int value);
    void SetAutoClose(bool autoClose);
    void SetElement(ElementRef element);
    BoxBounds GetGradient();
    void SetGradient(BoxBounds gradient);
    StreamSession GetImage();
    IDisplayState GetDisplayState();
    byte[] GetBytes();
    void SetBytes(byte[] data);
    void SetPrecision(int precision);
    void SetCompressed(bool compressed);
    bool IsCompressed();
    ItemContainer4 GetTextCursor();
    void SetMirrored(bool mirrored);
    void SetFlipped(bool flipped);
    void SetMode(int mode);
    void Reset();
}
