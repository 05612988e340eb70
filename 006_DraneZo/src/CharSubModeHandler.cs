/*
 * Holds one attribute binding and serializes it. A binding is accepted only when its link is
 * PclParameter.CharSubModeArray. The binding is written first, followed by the tag byte 129.
 */
using System;
internal sealed class CharSubModeHandler : GraphicsObjectBase
{
  private NodeBinding2 charSubMode;

  public override void Accept(IGraphicsContext3 context)
  {
    if (this.charSubMode == null)
      return;
    // With a binding present, Accept writes only a fixed decoded string to the console.
    Console.Out.WriteLine(StringDecoder2.GetString(1581196228));
  }

  /// <summary>
  /// The key is the hex form of the same 129 written as the tag byte in Serialize.
  /// </summary>
  public override string GetKey() => GraphicsObjectBase.ToHexString(129);

  public override void Serialize(CompactBinaryWriter writer)
  {
    GraphicsObjectBase.WriteAttribute(this.charSubMode, writer);
    writer.WriteByte(129);
  }

  protected internal override void ApplyAttribute(NodeBinding2 binding)
  {
    // Any other binding is ignored and the current one is kept.
    if (binding.GetLink() != PclParameter.CharSubModeArray)
      return;
    this.charSubMode = binding;
  }

  public NodeBinding2 GetCharSubMode() => this.charSubMode;

  public void SetCharSubMode(NodeBinding2 binding) => this.charSubMode = binding;
}
