/*
 * Recodes a two's-complement integer, lowest word first, into signed odd digits that fit in `bits`
 * signed bits, each stored in output at its bit position; other slots are left unwritten.
 */
using System;

static class BitPacker
{
 internal static void PackQuantized (UInt32[] values, int bits, sbyte[] output)
 {
  int position;
  // Slot 2i holds word i and slot 2i+1 holds bits 16 to 47, so any shift below 16 keeps 16 valid
  // bits.
  UInt32[] halves = new UInt32[values.Length*2];
  int index, target, source;
  UInt32 sign = 0U-(values[values.Length-1]>>31);
  for (target=halves.Length,source=values.Length; (--source)>=0; )
  {
   UInt32 word = values[source];
   halves[--target] = (word>>16)|(sign<<16);
   halves[--target] = sign = word;
  }
  position = 0;
  int shift = 32-bits;
  int carry = 0;
  for (index=0; index<halves.Length; index++)
  {
   UInt32 half = halves[index];
   for (; position<16; )
   {
    int remaining = (int)(half>>position);
    int zeros = BitOperations.TrailingZeroCount(carry^remaining | 65536);
    if (zeros>0)
    {
     position += zeros;
    }
    else
    {
     int shifted = (remaining|1)<<shift;
     carry = shifted>>31;
     output[(index<<4)+position] = (sbyte)(shifted>>shift);
     position += bits;
    }
   }
   position -= 16;
  }
 }
}
