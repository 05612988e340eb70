/*
 * Holds an optional bold binding. ApplyAttribute keeps only a binding linked to CharBoldValue,
 * Accept turns it into a scalar weight on the context's current table row, and Write serializes it
 * followed by a marker byte.
 */
using DraneZo;

internal sealed class BoldAttribute : GraphicsObjectBase
{
  private NodeBinding2 bold;

  public override void Accept(IGraphicsContext3 context)
  {
    if (this.bold == null)
      return;
    float weight = GraphicsObjectBase.GetScalar(this.bold);
    ((ITableModel) context).CurrentRow().SetWeight(weight);
  }

  /// <summary>
  /// The same 125 is used for the key and for the byte Write emits, so change both together.
  /// </summary>
  public override string GetKey() => GraphicsObjectBase.ToHexString(125);

  public override void Write(CompactBinaryWriter writer)
  {
    GraphicsObjectBase.WriteAttribute(this.bold, writer);
    writer.WriteByte(125);
  }

  protected internal override void ApplyAttribute(NodeBinding2 binding)
  {
    if (binding.GetLink() != PclParameter.CharBoldValue)
      return;
    this.bold = binding;
  }

  public NodeBinding2 GetBold() => this.bold;

  public void SetBold(NodeBinding2 value) => this.bold = value;
}
