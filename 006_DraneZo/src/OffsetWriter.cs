internal sealed partial class OffsetWriter : MessageBase
{
  internal override void ReadBody(System.Collections.Generic.List<ushort> offsets, BinaryStreamReader reader)
  {
    ushort code = this.GetCode();
    for (int index = 0; index < offsets.Count; ++index)
    {
      // Each offset is relative to Id. The sum is done in long, so a large Id plus an offset up to
      // 65535 does not overflow int.
      long offset = this.Id + (long) offsets[index];
      this.ProcessOffset(code, offset, reader);
    }
  }
}
