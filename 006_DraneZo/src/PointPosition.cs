/*
 * Graphics object that holds an optional point binding. Accept applies the point's first two
 * values to the context's table model, as translation and then rotation. WriteTo writes the
 * attribute followed by opcode byte 107, the same code GetKey returns as hex. ApplyAttribute keeps
 * only bindings linked to PclParameter.Point.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

#nullable disable
internal sealed class PointPosition : GraphicsObjectBase
{
  private NodeBinding2 point;
  public override void Accept(IGraphicsContext3 context)
  {
    // The context must also implement ITableModel, or the cast throws InvalidCastException.
    ITableModel model = (ITableModel) context;
    Canvas4 canvas = (Canvas4) context.GetBlend();
    // Without a bound point nothing is applied. With one, GetPointValues must return at least two
    // values.
    if (this.point != null)
    {
      float[] values = GraphicsObjectBase.GetPointValues(point);
      model.SetTranslation(values[0], true);
      model.SetRotation(values[1], true);
    }
  }

  [SpecialName]
  public override string GetKey()
  {
    return GraphicsObjectBase.ToHexString(107);
  }

  public override void WriteTo(CompactBinaryWriter writer)
  {
    GraphicsObjectBase.WriteAttribute(this.point, writer);
    writer.WriteByte(107);
  }

  protected internal override void ApplyAttribute(NodeBinding2 binding)
  {
    // Bindings for any other parameter are ignored, and the current point stays as it was.
    if (binding.GetLink() != PclParameter.Point)
      return;
    this.point = binding;
  }

  public NodeBinding2 GetPoint() => this.point;

  public void SetPoint(NodeBinding2 value) => this.point = value;
}
