/// <summary>
/// Overlays a char and its two bytes in the same two bytes of storage, so either view can be read
/// or written in place.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
internal struct CharUnion {
  [System.Runtime.InteropServices.FieldOffset(1)]
  public byte HighByte;
  [System.Runtime.InteropServices.FieldOffset(0)]
  public byte LowByte;
  /// <summary>
  /// Shares offsets 0 and 1 with the two byte fields; on little-endian hardware LowByte is the
  /// char's low-order half.
  /// </summary>
  [System.Runtime.InteropServices.FieldOffset(0)]
  public char CharValue;
}
