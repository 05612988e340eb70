/*
 * Broad contract for a disposable element in a scene tree. Each element links to a parent, an
 * owner, a prototype and optional source and target elements. It exposes its children both as a
 * read-only enumeration and as a replaceable item list. Most visual, layout and text attributes
 * are get and set pairs, many typed as Coordinate2, but some have only a getter and cannot be
 * changed through this interface. It also creates brushes and offers several Reset overloads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal interface ISceneElement : IDisposable
{
    SceneTypes.TransformInfo GetMatrix();
    void SetMatrix(SceneTypes.TransformInfo matrix);
    /// <summary>
    /// GetChildren only enumerates; the list that can be replaced comes from GetItems and SetItems,
    /// and a parent is assigned separately through SetParent.
    /// </summary>
    ISceneElement GetParent();
    void SetParent(ISceneElement parent);
    IEnumerable<ISceneElement> GetChildren();
    /// <summary>
    /// Opacity is a nullable float, so an element can report having no opacity of its own instead
    /// of a number.
    /// </summary>
    float? GetOpacityValue();
    void SetOpacityValue(float? value);
    Coordinate2 GetFill();
    void SetFill(Coordinate2 value);
    /// <summary>
    /// Stroke, clip, effect, border, header and footer have getters only, so this interface offers
    /// no way to change them.
    /// </summary>
    Coordinate2 GetStroke();
    Coordinate2 GetClip();
    Coordinate2 GetMask();
    void SetMask(Coordinate2 value);
    Coordinate2 GetShadow();
    void SetShadow(Coordinate2 value);
    Coordinate2 GetFilter();
    void SetFilter(Coordinate2 value);
    Coordinate2 GetEffect();
    Coordinate2 GetBorder();
    Coordinate2 GetHighlight();
    void SetHighlight(Coordinate2 value);
    SceneTypes.LayoutInfo GetLayout();
    void SetLayout(SceneTypes.LayoutInfo layout);
    IList<ISceneElement> GetItems();
    void SetItems(IList<ISceneElement> items);
    Coordinate2 GetCaption();
    void SetCaption(Coordinate2 value);
    Coordinate2 GetHeader();
    Coordinate2 GetFooter();
    /// <summary>
    /// Padding and margin are typed as StyleDeclaration rather than Coordinate2, unlike most
    /// neighbouring attributes.
    /// </summary>
    StyleDeclaration GetPadding();
    void SetPadding(StyleDeclaration value);
    StyleDeclaration GetMargin();
    void SetMargin(StyleDeclaration value);
    Coordinate2 GetBackground();
    void SetBackground(Coordinate2 value);
    int GetZIndex();
    void SetZIndex(int value);
    int GetTabIndex();
    void SetTabIndex(int value);
    /// <summary>
    /// Enabled, locked, hovered, focused, expanded, multiline, bold, underlined, strikethrough and
    /// dirty can only be read here, while visible, selected, collapsed, checked, read-only, italic,
    /// hidden and saved also have setters.
    /// </summary>
    bool IsVisible();
    void SetVisible(bool value);
    bool IsEnabled();
    bool IsLocked();
    bool IsSelected();
    void SetSelected(bool value);
    bool IsHovered();
    bool IsFocused();
    bool IsExpanded();
    bool IsCollapsed();
    void SetCollapsed(bool value);
    bool IsChecked();
    void SetChecked(bool value);
    bool IsReadOnly();
    void SetReadOnly(bool value);
    bool IsMultiline();
    bool IsBold();
    bool IsItalic();
    void SetItalic(bool value);
    bool IsUnderlined();
    bool IsStrikethrough();
    bool IsHidden();
    void SetHidden(bool value);
    bool IsDirty();
    bool IsSaved();
    void SetSaved(bool value);
    Coordinate2 GetForeground();
    void SetForeground(Coordinate2 value);
    Coordinate2 GetAccent();
    void SetAccent(Coordinate2 value);
    TextStyleInfo GetTextStyle();
    void SetTextStyle(TextStyleInfo value);
    FontInfo GetFont();
    void SetFont(FontInfo value);
    ParagraphStyleInfo GetParagraphStyle();
    void SetParagraphStyle(ParagraphStyleInfo value);
    TabStopCollection GetTabStops();
    void SetTabStops(TabStopCollection value);
    NumberingInfo GetNumbering();
    void SetNumbering(NumberingInfo value);
    /// <summary>
    /// The top border has only a getter, unlike the bottom, left and right borders; the outer
    /// shadow is likewise read-only, while the inner shadow can be set.
    /// </summary>
    Coordinate2 GetTopBorder();
    Coordinate2 GetBottomBorder();
    void SetBottomBorder(Coordinate2 value);
    Coordinate2 GetLeftBorder();
    void SetLeftBorder(Coordinate2 value);
    Coordinate2 GetRightBorder();
    void SetRightBorder(Coordinate2 value);
    Coordinate2 GetOuterShadow();
    Coordinate2 GetInnerShadow();
    void SetInnerShadow(Coordinate2 value);
    Coordinate2 GetGlow();
    void SetGlow(Coordinate2 value);
    Coordinate2 GetReflection();
    void SetReflection(Coordinate2 value);
    Coordinate2 GetSoftEdge();
    void SetSoftEdge(Coordinate2 value);
    /// <summary>
    /// Position, rotation origin, skew origin and anchor can be set, but size, scale, crop and
    /// pivot can only be read.
    /// </summary>
    Coordinate2 GetPosition();
    void SetPosition(Coordinate2 value);
    Coordinate2 GetSize();
    Coordinate2 GetScale();
    Coordinate2 GetCrop();
    Coordinate2 GetRotationOrigin();
    void SetRotationOrigin(Coordinate2 value);
    Coordinate2 GetSkewOrigin();
    void SetSkewOrigin(Coordinate2 value);
    Coordinate2 GetAnchor();
    void SetAnchor(Coordinate2 value);
    Coordinate2 GetPivot();
    /// <summary>
    /// Link info is a pair of strings and has no setter.
    /// </summary>
    Tuple<string, string> GetLinkInfo();
    Coordinate2 GetDimension();
    void SetDimension(Coordinate2 value);
    Coordinate2 GetMinimumSize();
    void SetMinimumSize(Coordinate2 value);
    LineStyleInfo GetLineStyle();
    void SetLineStyle(LineStyleInfo value);
    Coordinate2 GetMaximumSize();
    void SetMaximumSize(Coordinate2 value);
    ElementStyle GetStyle();
    void SetStyle(ElementStyle value);
    string GetName();
    void SetName(string value);
    Coordinate2 GetTag();
    void SetTag(Coordinate2 value);
    bool IsTagged();
    void SetTagged(bool value);
    OverflowMode GetTransition();
    void SetTransition(OverflowMode value);
    OverflowMode GetAnimation();
    void SetAnimation(OverflowMode value);
    Coordinate2 GetTrigger();
    void SetTrigger(Coordinate2 value);
    RenderMode GetRenderMode();
    bool IsRendered();
    void SetRendered(bool value);
    ISceneElement GetPrototype();
    Type[] GetSupportedTypes();
    /// <summary>
    /// Reset has five overloads, each adding one parameter to the last: an x float, then a y float,
    /// then two bool flags.
    /// </summary>
    void Reset();
    void Reset(float x);
    void Reset(float x, float y);
    void Reset(float x, float y, bool flag);
    void Reset(float x, float y, bool flag, bool secondFlag);
    StrokeInfo GetStrokeStyle();
    void SetStrokeStyle(StrokeInfo value);
    StrokeInfo GetDashStyle();
    void SetDashStyle(StrokeInfo value);
    StrokeInfo GetLineCap();
    void SetLineCap(StrokeInfo value);
    StrokeInfo GetLineJoin();
    void SetLineJoin(StrokeInfo value);
    BlendMode GetBlendMode();
    void SetBlendMode(BlendMode value);
    /// <summary>
    /// Brush factories: a gradient built from start and end points and colours, all passed as
    /// Coordinate2, a solid brush from one float, and radial, linear and pattern brushes that take
    /// no arguments.
    /// </summary>
    BrushInfo CreateGradient(Coordinate2 start, Coordinate2 end, Coordinate2 startColor, Coordinate2 endColor);
    BrushInfo CreateSolid(float value);
    BrushInfo CreateRadial();
    BrushInfo CreateLinear();
    BrushInfo CreatePattern();
    IMatrixTransform GetImageData();
    void SetImageData(IMatrixTransform value);
    Coordinate2 GetPath();
    void SetPath(Coordinate2 value);
    Coordinate2 GetOutlinePath();
    void SetOutlinePath(Coordinate2 value);
    Coordinate2 GetGuidePath();
    void SetGuidePath(Coordinate2 value);
    Coordinate2 GetClipPath();
    void SetClipPath(Coordinate2 value);
    Coordinate2 GetTextFrame();
    void SetTextFrame(Coordinate2 value);
    Coordinate2 GetHitArea();
    void SetHitArea(Coordinate2 value);
    Coordinate2 GetContentArea();
    void SetContentArea(Coordinate2 value);
    bool IsClosed();
    void SetClosed(bool value);
    float GetLineWidth();
    void SetLineWidth(float value);
    Coordinate2 GetLineBrush();
    void SetLineBrush(Coordinate2 value);
    float GetMeasuredWidth();
    void SetMeasuredWidth(float value);
    float GetMeasuredHeight();
    void SetMeasuredHeight(float value);
    /// <summary>
    /// The index map pairs string keys with lists of ints, and the setter replaces the whole
    /// dictionary at once.
    /// </summary>
    Dictionary<string, List<int>> GetIndexMap();
    void SetIndexMap(Dictionary<string, List<int>> value);
    ISceneElement GetSource();
    void SetSource(ISceneElement value);
    ISceneElement GetTarget();
    void SetTarget(ISceneElement value);
    /// <summary>
    /// The viewport is a nullable RectangleF from System.Drawing, so an element can have no
    /// viewport at all.
    /// </summary>
    RectangleF? GetViewport();
    void SetViewport(RectangleF? value);
    /// <summary>
    /// The anchor point is a pair of floats, kept separate from the Coordinate2 anchor above.
    /// </summary>
    Tuple<float, float> GetAnchorPoint();
    void SetAnchorPoint(Tuple<float, float> value);
    /// <summary>
    /// Owner is a link of its own, separate from parent, with its own get and set.
    /// </summary>
    ISceneElement GetOwner();
    void SetOwner(ISceneElement value);
}
