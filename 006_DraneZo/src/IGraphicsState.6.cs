/*
 * Describes a mutable graphics state made of getter and setter pairs for paint, font, line, clip,
 * transform, layout and text-block values. Save, Restore, BeginGroup and EndGroup let callers nest
 * state changes, and SetParent links this state to another.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;

internal interface IGraphicsState
{
    /// <summary>
    /// CanRestore reports whether a Restore can be made, so callers can test it before calling
    /// Restore.
    /// </summary>
    void Save();
    void Restore();
    bool CanRestore();
    void BeginGroup();
    void EndGroup();
    void ResetState();
    object GetTag();
    void SetParent(IGraphicsState parent);
    ColorValue GetFillPaint();
    void SetFillPaint(ColorValue paint);
    ColorValue GetStrokePaint();
    void SetStrokePaint(ColorValue paint);
    FontState GetFont();
    void SetFont(FontState font);
    /// <summary>
    /// The brush accessors carry a ClipMode, the same type as the background accessors.
    /// </summary>
    ClipMode GetBrush();
    void SetBrush(ClipMode brush);
    LineJoinStyle GetPen();
    void SetPen(LineJoinStyle pen);
    /// <summary>
    /// The matrix accessors carry a LineCapStyle and the pen accessors a LineJoinStyle, while the
    /// transform itself is held in TransformState.
    /// </summary>
    LineCapStyle GetMatrix();
    void SetMatrix(LineCapStyle matrix);
    float GetLineWidth();
    void SetLineWidth(float width);
    ClipRegion GetClip();
    void SetClip(ClipRegion clip);
    float GetOpacity();
    void SetOpacity(float opacity);
    TransformState GetTransform();
    void SetTransform(TransformState transform);
    int GetFlags();
    void SetFlags(int flags);
    PointF GetOrigin();
    void SetOrigin(PointF origin);
    ShadowInfo GetShadow();
    void SetShadow(ShadowInfo shadow);
    BlendModeKind GetBlendMode();
    void SetBlendMode(BlendModeKind mode);
    int GetRotation();
    void SetRotation(int rotation);
    bool GetIsolated();
    void SetIsolated(bool isolated);
    PointF GetOffset();
    void SetOffset(PointF offset);
    /// <summary>
    /// The resource map is keyed by int id, but GetResource returns a ResourceItem, which is not
    /// the map's ResourceEntry value type.
    /// </summary>
    IDictionary<int, ResourceEntry> GetResourceMap();
    void SetResourceMap(IDictionary<int, ResourceEntry> map);
    ResourceItem GetResource(int id);
    bool GetIsDirty();
    void SetIsDirty(bool dirty);
    int GetLevel();
    void SetLevel(int level);
    DashPattern GetDash();
    void SetDash(DashPattern dash);
    void ApplyPending();
    ClipMode GetBackground();
    void SetBackground(ClipMode background);
    ClipShape GetBorder();
    void SetBorder(ClipShape border);
    float GetSpacing();
    void SetSpacing(float spacing);
    PointF GetAnchor();
    void SetAnchor(PointF anchor);
    PointF GetTranslation();
    void SetTranslation(PointF translation);
    GradientInfo GetGradient();
    void SetGradient(GradientInfo gradient);
    float GetMiterLimit();
    void SetMiterLimit(float limit);
    PatternInfo GetPattern();
    void SetPattern(PatternInfo pattern);
    HighlightInfo GetHighlight();
    void SetHighlight(HighlightInfo highlight);
    PointF GetCursor();
    bool HasCursor();
    /// <summary>
    /// SetStateFlags takes a BitVector32 and has no matching getter, whereas GetFlags and SetFlags
    /// use a plain int.
    /// </summary>
    void SetStateFlags(BitVector32 flags);
    void SetCursor(PointF cursor);
    PaddingInfo GetPadding();
    void SetPadding(PaddingInfo padding);
    MarginInfo GetMargin();
    void SetMargin(MarginInfo margin);
    TextBlock GetHeader();
    void SetHeader(TextBlock header);
    TextBlock GetFooter();
    void SetFooter(TextBlock footer);
    TextBlock GetCaption();
    void SetCaption(TextBlock caption);
}
