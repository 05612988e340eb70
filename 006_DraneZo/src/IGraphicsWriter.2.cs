/*
 * Disposable drawing-command writer that also registers listeners. It covers state save and
 * restore, path construction, painting with stroke, fill and clip, groups, layers, dashes,
 * shading, text, images, color setting and matrix concatenation. It also offers getters for the
 * state stack, depth and several state stores.
 */
using System;
using System.Collections.Generic;

internal interface IGraphicsWriter : IListenerRegistry, IDisposable
{
    bool IsOpen();
    void SetVisible(bool visible);
    string GetTag();
    void SetTag(string tag);
    IRangeReader GetPathState();
    bool IsClipped();
    int GetWidth();
    int GetHeight();
    void BeginText();
    void SetFontSize(int size);
    void EndText();
    /// <summary>
    /// The IAffineMatrix stack can be read, and SetStateStack replaces it whole.
    /// </summary>
    Stack<IAffineMatrix> GetStateStack();
    void SetStateStack(Stack<IAffineMatrix> stack);
    int GetDepth();
    ITextState GetClipRegion();
    IGraphicsStateStore GetTextState();
    IGraphicsContext2 GetImageState();
    StateDefaults GetPathCommands();
    IStateMap GetContentStream();
    void SaveState();
    void RestoreState();
    void NewPath();
    void ClosePath();
    void Stroke();
    void Fill();
    void Clip();
    void BeginGroup();
    void EndGroup();
    void BeginLayer();
    void EndLayer();
    void SetAntialias(bool antialias);
    void Flatten();
    void BeginDash();
    void EndDash();
    void ResetDash();
    /// <summary>
    /// Six values a through f, the usual coefficient order of a two-dimensional affine matrix.
    /// </summary>
    void ConcatMatrix(float a, float b, float c, float d, float e, float f);
    void Push();
    void Pop();
    void SetStrokeColor(IFlagSource color);
    void SetFillColor(IFlagSource color);
    /// <summary>
    /// SetColor pairs the color with an IByteCursor, unlike the stroke, fill and shadow setters.
    /// </summary>
    void SetColor(IFlagSource color, IByteCursor cursor);
    void SetShadowColor(IFlagSource color);
    void BeginShading();
    void EndShading();
    /// <summary>
    /// MoveTo, CurveTo, LineTo and RectangleTo all take float coordinates.
    /// </summary>
    void MoveTo(float x, float y);
    void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
    void LineTo(float x, float y);
    void RectangleTo(float x, float y, float width, float height);
    void DrawImage(ImageSource image, ResourceLock resourceLock);
    void Translate(float x, float y);
    void DrawPath(IRangeReader path);
    /// <summary>
    /// Same path input as DrawPath, plus an IByteCursor style.
    /// </summary>
    void DrawPathWithStyle(IRangeReader path, IByteCursor style);
    void DrawContent(ITransactionScope scope);
    void DrawText(string text);
    void Reset();
}
