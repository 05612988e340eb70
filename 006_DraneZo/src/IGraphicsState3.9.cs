/*
 * A graphics-state contract for a renderer. It covers alpha, scale, brush and encoding settings,
 * bracketed operations (save/restore, layers, groups, paths), fill and stroke, matrices, clipping,
 * colour space, blending, raw data and many per-state flags and levels. A GetPathState link
 * returns the IRenderState that in turn points back here through GetGraphicsState.
 */
using System.Collections.Generic;
using System.Text;

internal interface IGraphicsState3
{
    kgp GetOwner();
    bool Supports(IBinaryValue value);
    /// <summary>
    /// SetAlpha and SetScale take a bool stroking argument alongside the value, as do the brush and
    /// encoding accessors below.
    /// </summary>
    void SetAlpha(float alpha, bool stroking);
    void SetScale(float scale, bool stroking);
    /// <summary>
    /// Save and Restore, and the Begin/End methods for layers, groups and paths, are declared as
    /// matching pairs.
    /// </summary>
    void Save();
    void Restore();
    void BeginLayer();
    void EndLayer();
    void BeginGroup();
    void EndGroup();
    void BeginPath();
    void EndPath();
    void Fill();
    void Stroke();
    void ClosePath();
    void SetFillRule(int rule);
    void SetLineCap(int cap);
    void SetDashed(bool dashed);
    IFontSetter GetPen();
    /// <summary>
    /// Brush and encoding take the stroking flag, while font and image each have a single getter
    /// and setter with no flag.
    /// </summary>
    fxz GetBrush(bool stroking);
    void SetBrush(fxz brush, bool stroking);
    Encoding GetEncoding(bool stroking);
    void SetEncoding(Encoding encoding, bool stroking);
    fxz GetFont();
    void SetFont(fxz font);
    fxz GetImage();
    void SetImage(fxz image);
    bool IsVisible();
    kpf GetMatrix();
    void SetMatrix(kpf matrix);
    void SetOpacityLevel(int level);
    void SetBlendMode(int mode);
    void Flush();
    void Reset();
    /// <summary>
    /// Matrices (kpf) are reachable both through an int-keyed map and through a stack, next to an
    /// int state index with its own getter and setter.
    /// </summary>
    IDictionary<int, kpf> GetStateMap();
    Stack<kpf> GetStateStack();
    void SetStateIndex(int index);
    int GetStateIndex();
    void SetClipIndex(int index);
    bool IsStroked();
    void SetStroked(bool stroked);
    IStrokeStyle GetClipPath();
    void SetClipPath(IStrokeStyle clipPath);
    void ApplyEffect(lnh effect);
    int GetLayerDepth();
    void SetLayerDepth(int depth);
    ixv GetLineStyle();
    void SetLineStyle(ixv style);
    IAnimatedElement GetFillStyle();
    void SetFillStyle(IAnimatedElement style);
    IGraphicsState4 GetShadow();
    void SetShadow(IGraphicsState4 shadow);
    void SetZOrder(int order);
    /// <summary>
    /// WriteBytes takes a buffer, an explicit count and a flush flag in one call.
    /// </summary>
    void WriteBytes(byte[] data, int count, bool flush);
    void SetSmooth(bool smooth);
    IRenderState GetPathState();
    void SetPriority(int priority);
    void SetLocked(bool locked);
    void Attach(jpb target);
    ltj GetColorSpace();
    void SetColorSpace(ltj colorSpace);
    ltz GetBlend();
    tqi GetFilter();
    byte[] GetData();
    void SetData(byte[] data);
    void SetWidth(int width);
    void SetVisible(bool visible);
    bool IsDirty();
    rgj GetClipRegion();
    void SetClipped(bool clipped);
    void SetAntiAlias(bool antiAlias);
    void SetQuality(int quality);
    void ResetClip();
}
