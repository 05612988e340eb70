/*
 * Builds a record with tag 290 and a 12-byte body. Bytes 0 to 7 hold BitConverter bytes of
 * cache.cgik in machine byte order, and bytes 8 to 11 hold the count of cache.cgim, which is 0
 * when cgim is null.
 */
using Aspose.Cells.Pivot;

#nullable disable
internal sealed class PivotCacheHeader : TaggedBlock
{
  internal PivotCacheHeader(PivotCache cache)
  {
    this.SetTag((short) 290);
    this.SetSize((short) 12);
    this.Data = new byte[12];
    byte[] bytes1 = System.BitConverter.GetBytes(cache.cgik);
    System.Array.Copy((System.Array) bytes1, 0, (System.Array) this.Data, 0, 8);
    var fields = cache.cgim;
    int fieldCount = fields == null ? 0 : fields.Count;
    byte[] bytes2 = System.BitConverter.GetBytes(fieldCount);
    System.Array.Copy((System.Array) bytes2, 0, (System.Array) this.Data, 8, 4);
  }
}
