/*
 * Builds a type 347 record whose buffer is 48 bytes plus two per label character, so a 5-character
 * label gives 58 bytes.
 */
using System;

internal sealed class PayloadBlock : RecordBase
{
	internal PayloadBlock(RangeReference reference)
	{
		ValueSlot slot = reference.Criteria();
		syh = 347;
		int length = 48 + slot.GetLabel().Length * 2;
		syg = new byte[length];
		int i = 0;
		Array.Copy(BitConverter.GetBytes(slot.axsh()), 0, syg, i, 4);
		i += 8;
		syi(i, 12, byte.MaxValue);
		i += 16;
		i = BinaryRecordCodec.WriteNullableString(syg, i, slot.GetLabel());
		syi(i, 20, byte.MaxValue);
	}
}
