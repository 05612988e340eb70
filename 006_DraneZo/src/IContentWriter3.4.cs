/*
 * Disposable drawing-target contract built around a graphics state. State is saved and restored,
 * and a replaceable stack of affine transforms is kept. Paths are built, stroked, filled and
 * clipped, and text is bounded by BeginText and EndText. Images, XObjects, annotations and forms
 * are drawn by passing an aarc. Translate, Scale, Transform and ConcatMatrix change the transform,
 * and Flush, Reset and Close end work.
 */
using System;
using System.Collections.Generic;

internal interface IContentWriter3 : IDrawableTarget, IDisposable
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
    IContentStream GetStream();
    void SetStream(IContentStream stream);
    IScaleCanvas GetFrame();
    bool IsTransparent();
    int Depth();
    int Count();
    void BeginText();
    void SetTextMode(int mode);
    void EndText();
    /// <summary>
    /// The state stack can be read and replaced as a whole. GetStackDepth is declared separately
    /// from Depth and Count.
    /// </summary>
    Stack<IAffineTransform> GetStateStack();
    void SetStateStack(Stack<IAffineTransform> stack);
    int GetStackDepth();
    ITextState GetTextState();
    IGraphicsState2 GetColor();
    IPdfGraphics GetPen();
    vpg GetBrush();
    IAnnotationStore GetMatrix();
    void SaveState();
    void RestoreState();
    void BeginSubpath();
    void EndPath();
    void Stroke();
    void Fill();
    void FillAndStroke();
    void ClosePath();
    void CloseAndStroke();
    void MoveNextLine();
    void ClipPath();
    void SetClip(bool clip);
    void Flush();
    void Reset();
    void BeginBlock();
    void EndBlock();
    /// <summary>
    /// Takes six floats, the same parameter shape as Transform below.
    /// </summary>
    void ConcatMatrix(float a, float b, float c, float d, float e, float f);
    void Push();
    void Pop();
    void DrawImage(aarc image);
    void DrawXObject(aarc xObject);
    /// <summary>
    /// Annotation drawing and ShowFrame are the only draw calls that also take an IFlagHolder.
    /// </summary>
    void DrawAnnotation(aarc annotation, IFlagHolder flags);
    void DrawForm(aarc form);
    void ClearPage();
    void ApplyGraphicsState();
    void Translate(float x, float y);
    void Transform(float a, float b, float c, float d, float e, float f);
    void Scale(float x, float y);
    void DrawRectangle(float x, float y, float width, float height);
    void ShowText(IElementInfo element, clv text);
    void MoveTo(float x, float y);
    void SetFrame(IScaleCanvas frame);
    void ShowFrame(IScaleCanvas frame, IFlagHolder flags);
    void SetPaint(ITimerControl paint);
    void ShowName(string name);
    void Close();
}
