/*
 * Operator-level page renderer contract that is also disposable and an event source. Callers build
 * paths with MoveTo, LineTo and ClosePath, then paint or discard them with Stroke, Fill, ClipPath
 * or EndPath. Text goes through BeginText and EndText, font selection, cursor moves and glyph
 * drawing. State changes are bracketed by SaveState and RestoreState, and a separate stack of
 * IMatrix values is exposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

internal interface IPageRenderer : IEventSource2, IDisposable
{
    bool IsReady();
    void SetReady(bool ready);
    IChannel GetPainter();
    void SetPainter(IChannel painter);
    IRasterSurface GetTextObject();
    bool IsActive();
    int GetWidth();
    int GetHeight();
    void BeginText();
    void EndText();
    void SaveState();
    /// <summary>
    /// Stack&lt;T&gt; is last-in, first-out, so after SetColorStack the most recently pushed
    /// IMatrix is the first one popped.
    /// </summary>
    Stack<IMatrix> GetColorStack();
    void SetColorStack(Stack<IMatrix> stack);
    IRenderState2 GetRenderState();
    IGraphicState GetGraphicState();
    IGraphicsContext2 GetTextState();
    PathObject GetPath();
    ILayoutEngine GetFontHandle();
    void RestoreState();
    void ClosePath();
    void Stroke();
    void Fill();
    void ClipPath();
    void EndPath();
    void EndGroup();
    void DrawRect();
    void ShowText();
    void NextLine();
    void Shade();
    void Emit(bool flag);
    void BeginClip();
    void EndClip();
    void Stop();
    void Start();
    /// <summary>
    /// Transform and SetMatrix share the same six-float a-to-f parameter list.
    /// </summary>
    void Transform(float a, float b, float c, float d, float e, float f);
    void Duplicate();
    void Apply();
    void SelectFont(IValidatable font);
    void ApplyFont(IValidatable font);
    /// <summary>
    /// These WithResource variants take an explicit FontResource alongside the font or surface
    /// passed to their plain counterparts.
    /// </summary>
    void SetFontWithResource(IValidatable font, FontResource resource);
    void DrawGlyphs(IValidatable glyphs);
    void ResetText();
    void Justify();
    void MoveTextCursor(float x, float y);
    void SetMatrix(float a, float b, float c, float d, float e, float f);
    void MoveTo(float x, float y);
    void SetClipRect(float x, float y, float width, float height);
    void DrawImage(IStyleNode image, PageTree pages);
    void LineTo(float x, float y);
    void SetTextObject(IRasterSurface surface);
    void SetTextObjectWithResource(IRasterSurface surface, FontResource resource);
    void DrawShading(IRunnable shading);
    void DrawXObject(string name);
    void Finish();
}
