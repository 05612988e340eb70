/// <summary>
/// Element with code 24 that collects one BlockElement child and one AreaElement child and checks
/// option values against them. Commit opens a map element on the visitor, and Validate reports a
/// missing child before closing it, so Commit is expected to run before Validate.
/// </summary>
internal sealed class DrawingElement2 : ElementBase4, IRenderTarget {
  private LineInfo lineInfo;

  private BlockElement block;

  private AreaElement area;

  public override void Initialize(ChainedScope scope) {
    lineInfo = LineInfo.Create(scope);
  }

  internal override void Commit() {
    GetVisitor().BeginMapElement(this);
  }

  internal override void Validate() {
    base.Validate();
    if (block == null || area == null) {
      ReportMissing(StringTable5.Lookup(-843834071));
    }
    GetVisitor().EndMapElement(this);
  }

  /// <summary>
  /// Options with any other name are ignored. The first accepted value conflicts with an existing
  /// block. The second needs a block and conflicts with an existing area. Any other value is
  /// reported as invalid.
  /// </summary>
  internal override void ApplyOption(IRange range, string text, string value) {
    if (!StringTable5.Lookup(-844714396).Equals(text)) {
      return;
    }
    if (value.Equals(StringTable5.Lookup(-844748546))) {
      if (block != null) {
        ReportConflict(range, StringTable5.Lookup(-843833908));
        return;
      }
      return;
    }
    if (!value.Equals(StringTable5.Lookup(-844678936))) {
      ReportInvalidOption(range, text, value);
      return;
    }
    if (block == null) {
      ReportRequires(range, StringTable5.Lookup(-843833908), StringTable5.Lookup(-843833892));
      return;
    }
    if (area != null) {
      ReportConflict(range, StringTable5.Lookup(-843833892));
    }
  }

  internal override void Attach(Context child) {
    // Code 35 is taken as the block and code 25 as the area; a repeated code replaces the earlier
    // child, and other codes are ignored.
    if (child.GetElementCode() == 35) {
      block = (BlockElement)child;
    } else if (child.GetElementCode() == 25) {
      area = (AreaElement)child;
    }
  }

  public LineInfo Canvas() {
    return lineInfo;
  }

  public BlockElement GetPrimaryLink() {
    return block;
  }

  public AreaElement GetSecondaryLink() {
    return area;
  }

  public override string GetElementName() {
    return StringTable5.Lookup(-844725826);
  }

  public override int GetElementCode() {
    return 24;
  }
}
