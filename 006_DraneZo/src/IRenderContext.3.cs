/*
 * Drawing context that keeps a stack of IAffineMatrix states, builds paths from point, curve and
 * rectangle calls, paints them with Fill, Stroke or Clip, and draws text, glyphs and images. Being
 * IDisposable, it is meant to be disposed, typically in a using block, once drawing ends. It also
 * carries an active flag, label, index and name, and exposes brush, pen, font, clip and path
 * objects.
 */
using System;
using System.Collections.Generic;

internal interface IRenderContext : IStreamHandler, IDisposable
{
    bool IsActive();
    void SetActive(bool active);
    string GetLabel();
    void SetLabel(string label);
    IImageProvider GetBrush();
    bool IsVisible();
    int GetDepth();
    int GetIndex();
    void Push();
    void SetIndex(int index);
    void Reset();
    /// <summary>
    /// Stack&lt;IAffineMatrix&gt; is last-in, first-out: after pushing m1 then m2, the next pop
    /// yields m2.
    /// </summary>
    Stack<IAffineMatrix> GetStateStack();
    void SetStateStack(Stack<IAffineMatrix> stack);
    int GetCount();
    ITextState2 GetClip();
    IGraphicsObject GetGraphics();
    IPathBuilder2 GetFont();
    rld GetPath();
    IValueStore GetPen();
    void Flush();
    void BeginPath();
    void EndPath();
    void Save();
    void Restore();
    void Apply();
    void Commit();
    void Fill();
    void Stroke();
    void Clip();
    /// <summary>
    /// Translate, Rotate, Scale and Shear take no arguments, so any amounts they use must come from
    /// state already held in the context.
    /// </summary>
    void Translate();
    void SetAntialias(bool enabled);
    void Rotate();
    void Scale();
    void Shear();
    void ClosePath();
    /// <summary>
    /// Six values, as many as a 2D affine transform has free entries.
    /// </summary>
    void SetMatrix(float a, float b, float c, float d, float e, float f);
    void Reserve();
    void Release();
    void DrawText(IStateInfo state);
    void MeasureText(IStateInfo state);
    void DrawGlyphs(IStateInfo state, IByteBuffer3 buffer);
    void ShowText(IStateInfo state);
    void Invalidate();
    void Rebuild();
    void MoveTo(float x, float y);
    void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
    void LineTo(float x, float y);
    void Rectangle(float x, float y, float width, float height);
    void SetPaint(ISvgElement element, aaif paint);
    void Offset(float dx, float dy);
    void DrawImage(IImageProvider image);
    void DrawImageWithMask(IImageProvider image, IByteBuffer3 mask);
    void RunBlock(IBeginEnd block);
    void SetName(string name);
    void Finish();
}
