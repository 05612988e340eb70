/// <summary>
/// Record that, when applied, stores a clone of the given layout metrics on one indexed item of a
/// shape, with the bottom taken from fin().
/// </summary>
internal sealed class ShapeEntry : BaseRecord
{
  public ShapeEntry(byte[] data, int offset, ShapeTextResolver resolver)
    : base(data, offset, resolver)
  {
  }

  public ShapeEntry(int first, int second, int third, ShapeTextResolver resolver)
    : base(first, second, third, resolver)
  {
  }

  [System.Runtime.CompilerServices.SpecialName]
  protected override string ElementName() => StringTable.GetString2(-231292744);

  protected override string ItemLabel()
  {
    // One-based label: an index of 0 gives "1".
    return (this.fio() + 1).ToString();
  }

  public override void Apply(LayoutMetrics2 metrics)
  {
    // Passes -1 as the shape index to GetShape.
    this.ApplyAt(-1, metrics);
  }

  public override void ApplyAt(int shapeIndex, LayoutMetrics2 metrics)
  {
    Aspose.Diagram.Shape shape = this.fil().GetShape(shapeIndex);
    if (shape == null || shape.afox().Count <= this.fio())
      return;
    // SetBottom changes the caller's metrics; the stored copy is a clone, so later changes by the
    // caller do not reach it.
    metrics.SetBottom(this.fin());
    shape.afox()[this.fio()].afjz((LayoutMetrics2) metrics.Clone());
  }
}
