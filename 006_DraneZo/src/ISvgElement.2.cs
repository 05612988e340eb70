/*
 * Wide element contract over a tree of Element4 values. It covers title, description and
 * style-class strings; factory methods for shapes, arcs, ellipses, text, images and curves; and
 * child management through insert, group, merge, find, remove and query. Element4 values returned
 * by the factories can be passed back through AddElement, InsertChild, RemoveElement and
 * SetChildren. Styles are keyed by string and returned as agl values, one at a time or as a whole
 * dictionary. Many boolean states have get and set pairs.
 */
#nullable disable
internal interface ISvgElement
{
  string GetTitle();

  void SetTitle(string p0);

  string GetDescription();

  void SetDescription(string p0);

  string GetStyleClass();

  void SetStyleClass(string p0);

  void AppendNode(TextAlignment2 p0);

  /// <summary>
  /// Takes six unnamed floats and an agl. Callers must follow the implementing class for the
  /// meaning and order of the floats.
  /// </summary>
  Element4 CreateShape(
    float p0,
    float p1,
    float p2,
    float p3,
    float p4,
    float p5,
    agl p6);

  Element4 CreateArc(float p0, agl p1, bool p2);

  Element4 CreateEllipse(float p0, float p1, agl p2, bool p3);

  Element4 CreateTextElement(float p0, float p1, string p2, agl p3);

  void ApplyPaint(string p0, agl p1);

  /// <summary>
  /// One overload takes two float dimensions, and the other takes only the string and the
  /// IFactory2.
  /// </summary>
  Element4 CreateImage(string p0, float p1, float p2, IFactory2 p3);

  Element4 CreateImage(string p0, IFactory2 p1);

  /// <summary>
  /// BuildCurve has a three-float form and a four-float form, each returning one Element4.
  /// </summary>
  Element4 BuildCurve(float p0, float p1, float p2);

  Element4 BuildCurve(float p0, float p1, float p2, float p3);

  /// <summary>
  /// SetViewport and GetViewBox both use the nested type abcb.abcc, so a value read from one has
  /// the right type for the other.
  /// </summary>
  void SetViewport(abcb.abcc p0);

  void SetTransform(ContextSwitch p0);

  void SetChildren(System.Collections.Generic.List<Element4> p0);

  Element4 InsertChild(KnownName p0, Element4 p1);

  Element4 GroupElements(System.Collections.Generic.IList<Element4> p0);

  /// <summary>
  /// GroupElements and MergeElements take the same list type and each return a single Element4, but
  /// they are separate operations.
  /// </summary>
  Element4 MergeElements(System.Collections.Generic.IList<Element4> p0);

  Element4 FindElement(string p0);

  void RemoveElement(Element4 p0);

  agl GetStyle(string p0);

  System.Collections.Generic.IDictionary<string, agl> GetStyles();

  abcb GetBounds();

  abcb.abcc GetViewBox();

  yfj GetPosition();

  int GetZIndex();

  void SetZIndex(int p0);

  System.Collections.Generic.List<Element4> GetChildren();

  rhq GetTimingModel();

  int GetDepth();

  onf GetFilter();

  float GetOpacity();

  System.Drawing.FontStyle GetFontStyle();

  void Invalidate();

  bool IsVisible();

  void SetVisible(bool p0);

  bool IsEnabled();

  void SetEnabled(bool p0);

  bool IsSelected();

  void SetSelected(bool p0);

  bool IsExpanded();

  void SetExpanded(bool p0);

  bool IsClipped();

  void SetClipped(bool p0);

  bool IsAnimated();

  void SetAnimated(bool p0);

  /// <summary>
  /// Cached state and cache validity are separate queries, so a caller can check each one on its
  /// own.
  /// </summary>
  bool IsCached();

  bool IsCacheValid();

  void SetCached(bool p0);

  void ClearCache();

  void SetAutoSize(bool p0);

  void Reset();

  void Commit();

  void SetOffset(float p0, float p1, bool p2);

  TextAlignment2 GetParentNode();

  abcb GetExtent();

  void Detach();

  void Attach();

  TextAlignment2 GetOwnerNode();

  void SetOwnerNode(TextAlignment2 p0);

  void SetInherited(bool p0);

  agl GetPaint();

  void SetPaint(agl p0);

  void SetLevel(int p0, bool p1);

  void Refresh();

  void Update();

  bool HasChildren();

  void AddListener(qso p0);

  void RemoveListener(qso p0);

  System.Collections.Generic.IList<Element4> GetSiblings();

  void Clear();

  float GetWidth();

  void SetWidth(float p0);

  float GetHeight();

  float GetX();

  void SetHeight(float p0);

  float GetY();

  void SetX(float p0);

  /// <summary>
  /// Reads a float by string name. SetNamedFloat writes one under the same kind of key.
  /// </summary>
  float GetNamedFloat(string p0);

  void SetNamedFloat(string p0, float p1);

  bool IsReadOnly();

  void SetReadOnly(bool p0);

  yfj GetLocation();

  void SetLocation(yfj p0);

  yfj GetOrigin();

  void SetOrigin(yfj p0);

  System.Drawing.SizeF GetSize();

  void SetSize(System.Drawing.SizeF p0);

  yfj GetAnchor();

  bool IsSmooth();

  void SetSmooth(bool p0);

  /// <summary>
  /// Font weight is typed as System.Drawing.FontStyle, the same type used by GetFontStyle and
  /// SetFontStyle.
  /// </summary>
  System.Drawing.FontStyle GetFontWeight();

  void SetFontWeight(System.Drawing.FontStyle p0);

  void SetAttribute(string p0, bool p1);

  void SetStrokeWidth(float p0, bool p1);

  void SetFontSize(float p0);

  void SetFontStyle(System.Drawing.FontStyle p0, bool p1);

  void SetFontFamily(string p0);

  void ResetFont();

  void SetUnderline(bool p0);

  void AddElement(Element4 p0);

  void Prepare();

  void Flush();

  void Release();

  ihx GetRenderer();

  bool IsTransparent();

  void SetTransparent(bool p0);

  void SetOpacity(float p0, bool p1);

  void SetScale(float p0);

  void Normalize();

  float GetRotation();

  float GetSkew();

  float GetDashOffset();

  void SetClipPath(zcz p0);

  fyf GetMatrix();

  void SetMatrix(fyf p0);

  bool IsRoot();

  bool Contains(yfj p0);

  bool HasFocus();

  void SetFocus(bool p0);

  rae GetAspect();

  rae GetViewAspect();

  bool IsPreserved();

  void SetPreserved(bool p0);

  bool IsAntialiased();

  void SetAntialiased(bool p0);

  void Begin();

  void End();

  /// <summary>
  /// Returns a new List of Element4 for a string and a yfj value.
  /// </summary>
  System.Collections.Generic.List<Element4> QueryElements(
    string p0,
    yfj p1);

  hwz GetTextEngine();

  void SetTextEngine(hwz p0);
}
