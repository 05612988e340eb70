/*
 * Mutable struct of unsigned size and metric fields, one 16-bit flags field and two reserved
 * slots, declared in a fixed order.
 */
#nullable disable
internal struct NativeMetrics
{
  internal uint Width;
  internal uint Height;
  internal uint Ascent;
  internal uint Descent;
  internal ushort Flags;
  internal uint Reserved1;
  internal uint Advance;
  internal uint LeftBearing;
  internal uint RightBearing;
  internal uint Leading;
  internal uint Spacing;
  internal uint Reserved2;
  internal uint Size;
  internal uint Extent;
}
