/// <summary>
/// Text node subclass that passes fixed arguments to its base and reports an opacity of 122.
/// </summary>
internal sealed class ChunkHeader: TextNodeBase
{
 public ChunkHeader()
 : base( 1, StringTable.GetString2( -231448454), 16521)
 {
 }
 protected override byte GetOpacity()
 {
  return 122;
 }
}
