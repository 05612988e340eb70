/// <summary>
/// Small value record holding a signed x offset from -32768 to 32767, a narrower signed y offset
/// from -128 to 127, and an active flag.
/// </summary>
internal struct DeltaRecord
{
  public short DeltaX;
  public sbyte DeltaY;
  public bool IsActive;
}
