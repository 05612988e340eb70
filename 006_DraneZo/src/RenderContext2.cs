/*
 * Declares a disposable drawing target that is also a message sink. It reports size, printing
 * state and render mode, and exposes matrix, drawing and graphics state. It offers path building,
 * painting, clipping, text, marked content, groups, intents and images. Paths are built with
 * NewPath, MoveTo, LineTo, CurveTo and Ellipse, then finished by a stroke, fill, close or EndPath
 * call.
 */
using System;
using System.Collections.Generic;

internal interface RenderContext2 : IMessageSink, IDisposable
{
    bool IsEnabled();
    void SetEnabled(bool p0);
    IStreamSource3 GetStreamSource();
    void SetStreamSource(IStreamSource3 p0);
    IDisplayContext GetDisplay();
    bool IsPrinting();
    int GetWidth();
    int GetHeight();
    void BeginPage();
    void EndPage();
    void NewPath();
    /// <summary>
    /// The matrix stack can be read and also replaced as a whole through its setter.
    /// </summary>
    Stack<IMatrix> GetMatrixStack();
    void SetMatrixStack(Stack<IMatrix> p0);
    IDrawingState GetDrawingState();
    IPdfGraphicsState3 GetGraphicsState();
    IPathRenderer GetPathRenderer();
    RenderMode GetRenderMode();
    mld GetResource();
    void ClosePath();
    void Stroke();
    void Fill();
    /// <summary>
    /// Fill, FillStroke and CloseFillStroke each have an EvenOdd counterpart.
    /// </summary>
    void FillEvenOdd();
    void FillStroke();
    void FillStrokeEvenOdd();
    void CloseFillStroke();
    void CloseFillStrokeEvenOdd();
    void CloseStroke();
    void EndPath();
    void Clip();
    void SetClip(bool p0);
    void SaveState();
    void RestoreState();
    void BeginText();
    void EndText();
    /// <summary>
    /// ConcatMatrix takes six floats, the number of entries in a 2D affine matrix.
    /// </summary>
    void ConcatMatrix(float p0, float p1, float p2, float p3, float p4, float p5);
    void BeginMarkedContent();
    void EndMarkedContent();
    void SetStrokeIntent(IRenderingIntentState p0);
    void SetFillIntent(IRenderingIntentState p0);
    /// <summary>
    /// ApplyIntent takes an IByteCursor in addition to the intent state.
    /// </summary>
    void ApplyIntent(IRenderingIntentState p0, IByteCursor p1);
    void ResetIntent(IRenderingIntentState p0);
    void BeginGroup();
    void EndGroup();
    void MoveTo(float p0, float p1);
    void CurveTo(float p0, float p1, float p2, float p3, float p4, float p5);
    void LineTo(float p0, float p1);
    void Ellipse(float p0, float p1, float p2, float p3);
    void DrawShape(mso p0);
    void SetOrigin(float p0, float p1);
    void DrawImage(IDisplayContext p0);
    void DrawImageMasked(IDisplayContext p0, IByteCursor p1);
    void PaintCanvas(FillCanvas p0);
    void ShowText(string p0);
    void Flush();
}
