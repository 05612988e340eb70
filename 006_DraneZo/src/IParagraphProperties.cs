/*
 * Holds the full set of paragraph formatting properties as a getter and setter for each value,
 * plus lifecycle calls for resetting, committing, saving, restoring and applying them. Borders,
 * tabs, effects, transforms and brush fills are kept as separate typed objects. Callers change
 * values through the setters, can test HasChanges, and can copy every value from another instance
 * with CopyFrom.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;

internal interface IParagraphProperties
{
    /// <summary>
    /// Reset, Commit, Save, Restore and Apply take no arguments, so they act on this instance's own
    /// state.
    /// </summary>
    void Reset();
    void Commit();
    bool HasChanges();
    void Save();
    void Restore();
    void Apply();
    object GetValue();
    /// <summary>
    /// CopyFrom takes another IParagraphProperties, so any implementation can be a source.
    /// </summary>
    void CopyFrom(IParagraphProperties source);
    Matrix3 GetFillBrush();
    void SetFillBrush(Matrix3 brush);
    Matrix3 GetStrokeBrush();
    void SetStrokeBrush(Matrix3 brush);
    ShadowOffset GetShadowOffset();
    void SetShadowOffset(ShadowOffset offset);
    IImageData2 GetShadow();
    void SetShadow(IImageData2 shadow);
    LineCapValue GetReflection();
    void SetReflection(LineCapValue reflection);
    GlowEffect GetGlow();
    void SetGlow(GlowEffect glow);
    float GetOpacity();
    void SetOpacity(float opacity);
    IJoinStyle GetBlur();
    void SetBlur(IJoinStyle blur);
    float GetSoftEdge();
    void SetSoftEdge(float radius);
    LightingEffect GetLighting();
    void SetLighting(LightingEffect lighting);
    int GetDepth();
    void SetDepth(int depth);
    /// <summary>
    /// Origin, translation, scale and skew are each held as a PointF pair of floats.
    /// </summary>
    PointF GetOrigin();
    void SetOrigin(PointF origin);
    AlignmentInfo GetAlignment();
    void SetAlignment(AlignmentInfo alignment);
    TilingInfo GetTiling();
    void SetTiling(TilingInfo tiling);
    int GetColumns();
    void SetColumns(int columns);
    bool IsHidden();
    void SetHidden(bool hidden);
    PointF GetTranslation();
    void SetTranslation(PointF translation);
    /// <summary>
    /// Tabs are a dictionary keyed by int with BrushHandle values, while GetTab returns a TabStop
    /// for one index.
    /// </summary>
    IDictionary<int, BrushHandle> GetTabs();
    void SetTabs(IDictionary<int, BrushHandle> tabs);
    TabStop GetTab(int index);
    bool IsWrapped();
    void SetWrapped(bool wrapped);
    int GetSpacing();
    void SetSpacing(int spacing);
    BorderSet GetBorders();
    void SetBorders(BorderSet borders);
    /// <summary>
    /// ClearBorders removes borders without needing a BorderSet, unlike SetBorders.
    /// </summary>
    void ClearBorders();
    IImageData2 GetUnderline();
    void SetUnderline(IImageData2 underline);
    DrawCommand GetKerning();
    void SetKerning(DrawCommand kerning);
    float GetMargin();
    void SetMargin(float margin);
    PointF GetScale();
    void SetScale(PointF scale);
    PointF GetSkew();
    void SetSkew(PointF skew);
    EffectList GetEffects();
    void SetEffects(EffectList effects);
    float GetStroke();
    void SetStroke(float stroke);
    LayoutSpec GetLayout();
    void SetLayout(LayoutSpec layout);
    TransformInfo GetTransform();
    void SetTransform(TransformInfo transform);
    /// <summary>
    /// The anchor has a getter but no setter here.
    /// </summary>
    PointF GetAnchor();
    /// <summary>
    /// IsLocked has no setter; flags are set through SetFlags with a BitVector32 instead.
    /// </summary>
    bool IsLocked();
    void SetFlags(BitVector32 flags);
    /// <summary>
    /// The offset has a setter but no getter here.
    /// </summary>
    void SetOffset(PointF offset);
    SizeInfo GetSize();
    void SetSize(SizeInfo size);
    CapStyle GetCap();
    void SetCap(CapStyle cap);
    /// <summary>
    /// Gradient, pattern and mask all use the BrushFill type.
    /// </summary>
    BrushFill GetGradient();
    void SetGradient(BrushFill gradient);
    BrushFill GetPattern();
    void SetPattern(BrushFill pattern);
    BrushFill GetMask();
    void SetMask(BrushFill mask);
}
