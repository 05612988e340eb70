/*
 * Disposable graphics writer contract: graphics state save and restore with a counter and an
 * exposed stack, text begin and end, path building and painting, clipping, fill and stroke colors,
 * dash patterns, fonts, and drawing of inline images, XObjects and blocks.
 */
using System;

internal interface IPdfGraphicsWriter : IPositionedObject, System.IDisposable
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
    IContentParser GetPen();
    void SetPen(IContentParser pen);
    IScalarSource GetFont();
    bool IsStroking();
    int GetDepth();
    int GetSaveCount();
    void Save();
    void Restore();
    void BeginText();
    /// <summary>
    /// GetStateStack and SetStateStack expose the Stack of IMatrixTransform2 directly, so a caller
    /// can read or replace the whole stack.
    /// </summary>
    System.Collections.Generic.Stack<IMatrixTransform2> GetStateStack();
    void SetStateStack(System.Collections.Generic.Stack<IMatrixTransform2> stack);
    IGraphicsState5 GetColorSpace();
    IGraphicsState4 GetGraphicsState();
    IGraphicsContext7 GetShading();
    hub GetXObject();
    fuq GetExtGState();
    void EndText();
    void ClosePath();
    void StrokePath();
    void FillPath();
    void FillAndStrokePath();
    void ShowText();
    void NewLine();
    void ApplyDash();
    void ResetTextMatrix();
    void EndPath();
    void Flush();
    /// <summary>
    /// Pass true for even-odd filling and false otherwise.
    /// </summary>
    void SetFillRule(bool evenOdd);
    void BeginMarkedContent();
    void EndMarkedContent();
    void DrawInlineImage();
    void DrawXObject();
    /// <summary>
    /// ConcatMatrix takes the six affine coefficients a to f as separate floats.
    /// </summary>
    void ConcatMatrix(float a, float b, float c, float d, float e, float f);
    void SetNoFill();
    void SetNoStroke();
    void SetFillColor(IResettable color);
    void SetStrokeColor(IResettable color);
    /// <summary>
    /// Pairs an IResettable color with an IByteCursor operand.
    /// </summary>
    void SetColorOperand(IResettable color, IByteCursor operand);
    void SetDashPattern(IResettable pattern);
    void ClipPath();
    void EndStroke();
    void MoveTo(float x, float y);
    /// <summary>
    /// Takes three x,y pairs in order: (x1,y1), (x2,y2), then (x3,y3).
    /// </summary>
    void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
    void LineTo(float x, float y);
    /// <summary>
    /// Takes one corner plus a width and height instead of two corners.
    /// </summary>
    void RectanglePath(float x, float y, float width, float height);
    void ShowTextArray(IFontInfo font, ool glyphs);
    void TranslateBy(float dx, float dy);
    void SetFont(IScalarSource font);
    /// <summary>
    /// The size is passed as an IByteCursor and not as a number.
    /// </summary>
    void SetFontAndSize(IScalarSource font, IByteCursor size);
    void DrawBlock(IBlock block);
    void ShowTextString(string text);
    void ResetPosition();
}
