/*
 * Page-rendering contract for a disposable listener host with an open state, a visibility setting,
 * and an int width and height. It exposes a PdfObject current state and a Stack of IMatrix states,
 * both of which can be read and replaced. It also exposes canvas, font cache, render context,
 * path, clip and text helpers. Path, shape, color, text, marked-content and form drawing are
 * separate methods; AppendRawOperator takes free text, and FlushBuffer handles buffered output.
 */
using System;
using System.Collections.Generic;

interface IPageRenderer6 : IListenerHost, IDisposable
{
    bool IsOpen();

    void SetVisible(bool visible);

    PdfObject GetCurrentState();

    void SetCurrentState(PdfObject state);

    IMeasureSource GetCanvas();

    bool IsVisible();

    int GetWidth();

    int GetHeight();

    void PushGraphicsState();

    void PopGraphicsState();

    void ResetTransform();

    Stack<IMatrix> GetStateStack();

    void SetStateStack(Stack<IMatrix> stack);

    ITextState GetFontCache();

    IRenderContext2 GetRenderContext();

    IGraphicsState GetPathBuilder();

    ChainContext GetClipper();

    IMappingProvider GetTextState();

    void BeginPath();

    void ClosePath();

    void StrokePath();

    void FillPath();

    void ClipPath();

    void EndPath();

    void DrawRectangle();

    void FillRectangle();

    void DrawEllipse();

    void FillEllipse();

    void DrawArc();

    void SetAntiAlias(bool enabled);

    void ApplyDash();

    void ResetDash();

    void ApplyLineCap();

    void ApplyLineJoin();

    /// <summary>
    /// Takes the six float components a to f in the same order that SetTextMatrix uses.
    /// </summary>
    void ConcatMatrix(float a, float b, float c, float d, float e, float f);

    void ApplyCurve();

    void ApplyBezier();

    void SetFillColor(IStrokeInfo color);

    void SetStrokeColor(IStrokeInfo color);

    /// <summary>
    /// This pattern variant pairs the color with an IByteCell, as DrawFormWithPattern does for
    /// forms.
    /// </summary>
    void SetPatternColor(IStrokeInfo color, IByteCell pattern);

    void SetShadingColor(IStrokeInfo color);

    void EndShading();

    void BeginText();

    void MoveTextCursor(float x, float y);

    void SetTextMatrix(float a, float b, float c, float d, float e, float f);

    void SetTextLeading(float x, float y);

    void DrawLine(float x1, float y1, float x2, float y2);

    void BeginMarkedContent(IStructureNode node);

    void Translate(float x, float y);

    void DrawForm(IMeasureSource form);

    void DrawFormWithPattern(IMeasureSource form, IByteCell pattern);

    void DrawAnnotation(wbv annotation);

    void AppendRawOperator(string text);

    void FlushBuffer();
}
