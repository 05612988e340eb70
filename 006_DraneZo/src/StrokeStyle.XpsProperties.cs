/*
 * Models the stroke styling of an XPS element. It holds three resource references (fill brush,
 * outline brush and pattern) plus dash, cap, join, miter limit and opacity values. ReadAttributes
 * fills these from XML, and Accept and VisitChildren walk the referenced resources. For cloning,
 * CopyFrom shares the references and DeepCopyFrom clones them, and CopyProperties copies the plain
 * values in both cases. Resource fields are read through the resource manager's Resolve and
 * written only through its SetProperty, using the same attribute keys that ReadAttributes uses.
 */
#nullable disable
using Aspose.Page.XPS.XpsModel;
using System.Xml;

internal sealed partial class StrokeStyle : XpsElement
{
  internal StrokeStyle(Document2 document, PatternElement pattern)
    : this(document)
  {
    this.SetPattern(pattern);
  }

  internal StrokeStyle(Document2 document)
    : base(document)
  {
    // These are the same values ReadAttributes passes to ReadFloat for the miter limit and opacity
    // attributes.
    this.miterLimit = 10f;
    this.opacity = 1f;
  }

  internal override void ReadAttributes(XmlElement element)
  {
    // The keys for pattern, fill and outline match those used by SetPattern, SetFill and
    // SetOutline, so XML and the setters address the same property names.
    Document.ResourceManager.ReadProperty<PatternElement>((XpsElement) this, element, ref this.pattern, StringTable.Get(1422119015));
    Document.ResourceManager.ReadProperty<BrushElement>((XpsElement) this, element, ref this.fill, StringTable.Get(1421895485));
    Document.ResourceManager.ReadProperty<BrushElement>((XpsElement) this, element, ref this.outline, StringTable.Get(1421981234));
    this.dashArray = XmlHelper.ReadFloatArray(element, StringTable.Get(1421894138));
    this.dashCap = XmlHelper.ReadEnum<XpsDashCap>(element, StringTable.Get(1421894118), false);
    this.dashOffset = XmlHelper.ReadFloat(element, StringTable.Get(1421894029), 0.0f, false);
    this.startCap = XmlHelper.ReadEnum<XpsLineCap>(element, StringTable.Get(1421894068), false);
    this.endCap = XmlHelper.ReadEnum<XpsLineCap>(element, StringTable.Get(1421893725), false);
    this.lineJoin = XmlHelper.ReadEnum<XpsLineJoin>(element, StringTable.Get(1421893745), false);
    this.miterLimit = XmlHelper.ReadFloat(element, StringTable.Get(1421893700), 10f, false);
    this.opacity = XmlHelper.ReadFloat(element, StringTable.Get(1421893663), 1f, false);
    // The base attributes are read last, after this element's own properties.
    base.ReadAttributes(element);
  }

  internal override void Accept(IShapeVisitor visitor)
  {
    // If the visitor declines, neither the children nor this element are visited, and EndVisit is
    // not called.
    if (!visitor.BeginVisit((XpsElement) this))
      return;
    // Children are visited before the element itself.
    this.VisitChildren(visitor);
    base.VisitElement(visitor);
    visitor.EndVisit((XpsElement) this);
  }

  internal override void VisitChildren(IShapeVisitor visitor)
  {
    base.VisitChildren(visitor);
    // The visiting order is base children, then outline, fill and pattern; a null reference is
    // skipped.
    if (this.outline != null)
      this.outline.AcceptVisitor(visitor);
    if (this.fill != null)
      this.fill.AcceptVisitor(visitor);
    if (this.pattern == null)
      return;
    this.pattern.AcceptVisitor(visitor);
  }

  /// <summary>
  /// Attaching this element to a result has no effect here.
  /// </summary>
  internal override void AttachTo(EvalResult result, bool attach = true)
  {
  }

  internal override void ResetResources(bool reset = true)
  {
    // The outline and fill are resolved before the base reset. The results are discarded, and the
    // pattern is not resolved here.
    this.GetOutline();
    this.GetFill();
    base.ResetResources(reset);
  }

  public BrushElement GetFill()
  {
    // Returns what the resource manager resolves the stored reference to, not the raw field.
    return this.Document.ResourceManager.Resolve<BrushElement>(this.fill);
  }

  public void SetFill(BrushElement value)
  {
    this.Document.ResourceManager.SetProperty<BrushElement>((XpsElement) this, ref this.fill, StringTable.Get(1421895485), value);
  }

  public PatternElement GetPattern()
  {
    return this.Document.ResourceManager.Resolve<PatternElement>(this.pattern);
  }

  public void SetPattern(PatternElement value)
  {
    this.Document.ResourceManager.SetProperty<PatternElement>((XpsElement) this, ref this.pattern, StringTable.Get(1422119015), value);
  }

  public BrushElement GetOutline()
  {
    return this.Document.ResourceManager.Resolve<BrushElement>(this.outline);
  }

  public void SetOutline(BrushElement value)
  {
    this.Document.ResourceManager.SetProperty<BrushElement>((XpsElement) this, ref this.outline, StringTable.Get(1421981234), value);
  }

  /// <summary>
  /// The array is returned and stored by reference, so the caller and this element share the same
  /// array.
  /// </summary>
  public float[] GetDashArray() => this.dashArray;

  public void SetDashArray(float[] value) => this.dashArray = value;

  public XpsDashCap GetDashCap() => this.dashCap;

  public void SetDashCap(XpsDashCap value) => this.dashCap = value;

  public float GetDashOffset() => this.dashOffset;

  public void SetDashOffset(float value) => this.dashOffset = value;

  public XpsLineCap GetEndCap() => this.endCap;

  public void SetEndCap(XpsLineCap value) => this.endCap = value;

  public XpsLineCap GetStartCap() => this.startCap;

  public void SetStartCap(XpsLineCap value) => this.startCap = value;

  public XpsLineJoin GetLineJoin() => this.lineJoin;

  public void SetLineJoin(XpsLineJoin value) => this.lineJoin = value;

  public float GetMiterLimit() => this.miterLimit;

  public void SetMiterLimit(float value) => this.miterLimit = value;

  public float GetOpacity() => this.opacity;

  public void SetOpacity(float value) => this.opacity = value;

  /// <summary>
  /// Makes a deep clone into this element's own document.
  /// </summary>
  public StrokeStyle Duplicate() => (StrokeStyle) this.CloneElement(true, this.Document);

  internal override EvalResult CloneInto(bool deep, Document2 document, EvalResult parent, int index)
  {
    // EnsureValid runs before anything is copied.
    this.EnsureValid();
    StrokeStyle copy = new StrokeStyle(document);
    if (parent != null)
    {
      // An index of -1 appends to the parent; any other value inserts at that position.
      if (index == -1)
        parent.AddChild<StrokeStyle>(copy);
      else
        parent.InsertChild<StrokeStyle>(index, copy);
    }
    // Reference fields come from CopyFrom or DeepCopyFrom, and the plain values always come from
    // CopyProperties afterwards.
    if (deep)
      copy.DeepCopyFrom((ExpressionVisitor) this);
    else
      copy.CopyFrom((ExpressionVisitor) this);
    copy.CopyProperties((ExpressionVisitor) this);
    return (EvalResult) copy;
  }

  internal override void CopyFrom(ExpressionVisitor other)
  {
    StrokeStyle source = (StrokeStyle) other;
    // The source's resolved resources and its dash array are shared, not cloned. The scalar values
    // are left to CopyProperties.
    this.SetFill(source.GetFill());
    this.SetPattern(source.GetPattern());
    this.SetOutline(source.GetOutline());
    this.dashArray = source.dashArray;
    base.CopyFrom(other);
  }

  internal override void DeepCopyFrom(ExpressionVisitor other)
  {
    StrokeStyle source = (StrokeStyle) other;
    // Each non-null resource is cloned into this element's document. A null resource leaves the
    // current field unchanged. The dash array gets its own copy.
    if (source.GetFill() != null)
      this.SetFill((BrushElement) source.GetFill().CloneElement(true, this.Document));
    // Patterns are copied with Copy, whereas brushes use CloneElement.
    if (source.GetPattern() != null)
      this.SetPattern(source.GetPattern().Copy());
    if (source.GetOutline() != null)
      this.SetOutline((BrushElement) source.GetOutline().CloneElement(true, this.Document));
    if (source.dashArray != null)
      this.dashArray = (float[]) source.dashArray.Clone();
    base.DeepCopyFrom(other);
  }

  internal override void CopyProperties(ExpressionVisitor other)
  {
    StrokeStyle source = (StrokeStyle) other;
    // Copies every scalar stroke value, leaving resources and the dash array to CopyFrom or
    // DeepCopyFrom.
    this.dashCap = source.dashCap;
    this.dashOffset = source.dashOffset;
    this.endCap = source.endCap;
    this.startCap = source.startCap;
    this.lineJoin = source.lineJoin;
    this.miterLimit = source.miterLimit;
    this.opacity = source.opacity;
    base.CopyProperties(other);
  }

  internal override void ClearResources()
  {
    // Releases the stored field values directly, not their resolved resources, and drops the dash
    // array before the base cleanup.
    this.dashArray = (float[]) null;
    if (this.pattern != null)
      this.pattern.Release();
    if (this.outline != null)
      this.outline.Release();
    if (this.fill != null)
      this.fill.Release();
    base.ClearResources();
  }
}
