/*
 * Small header struct with a short version, a signed kind byte and a validity flag.
 */
#nullable disable
internal struct NativeHeader
{
  public short Version;
  public sbyte Kind;
  public bool IsValid;
}
