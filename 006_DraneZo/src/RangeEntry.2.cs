/// <summary>
/// One range as int start and end plus a byte of flags.
/// </summary>
internal struct RangeEntry
{
  public int Start;
  public int End;
  public byte Flags;
}
