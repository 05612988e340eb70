/*
 * Lays a char and two byte fields over the same memory, so Character shares LowByte at offset 0
 * and HighByte at offset 1.
 */
using System.Runtime.InteropServices;


[StructLayout(LayoutKind.Explicit)]
internal struct CharBytes
{
  [FieldOffset(1)]
  public byte HighByte;

  [FieldOffset(0)]
  public byte LowByte;

  [FieldOffset(0)]
  public char Character;
}
