/*
 * Serialises a CacheField into a record payload with syh 183. The constructor first totals the
 * size, then writes two flag bytes and a fixed part ending at offset 20. Optional name, ahnd,
 * formula, shared-index and label sections follow, in an order that must match the sizing.
 */
using System;

internal sealed class ExtendedRecordBuilder : RecordBase
{
	internal ExtendedRecordBuilder(CacheField field)
	{
		syh = 183;
		// Each present string reserves 4 bytes plus two per character, so a field with only Name
		// "Sales" gives 20 + 14 = 34 bytes.
		int size = 20;
		int indexSize = ((field.SharedIndexes == null) ? 0 : (4 + field.SharedIndexes.Length * 4));
		size += indexSize;
		if (field.Name != null)
		{
			size += field.Name.Length * 2 + 4;
		}
		if (field.ahnd != null)
		{
			size += field.ahnd.Length * 2 + 4;
		}
		if (field.FormulaTokens != null)
		{
			size += 4 + field.FormulaTokens.Length + 4;
		}
		if (field.Label != null)
		{
			size += field.Label.Length * 2 + 4;
		}
		syg = new byte[size];
		if (field.IsFlag1())
		{
			syg[0] |= 1;
		}
		if (field.IsFlag2())
		{
			syg[0] |= 2;
		}
		// Bit 2 is set when IsFlag4 is false, the inverse of the other flag bits.
		if (!field.IsFlag4())
		{
			syg[0] |= 4;
		}
		if (field.ahnd != null)
		{
			syg[0] |= 8;
		}
		if (field.IsFlag8())
		{
			syg[0] |= 16;
		}
		if (field.FormulaTokens != null)
		{
			syg[1] = 1;
		}
		if (field.Label != null)
		{
			syg[1] |= 2;
		}
		int offset = 2;
		// A PivotFieldIndex of -1 leaves these four bytes at zero from the fresh array.
		if (field.PivotFieldIndex != -1)
		{
			Array.Copy(BitConverter.GetBytes(field.PivotFieldIndex), 0, syg, offset, 4);
		}
		offset += 4;
		Array.Copy(BitConverter.GetBytes(field.ExtraFlags), 0, syg, offset, 2);
		offset += 2;
		Array.Copy(BitConverter.GetBytes(field.ItemCount), 0, syg, offset, 4);
		offset += 4;
		Array.Copy(BitConverter.GetBytes(field.ahng), 0, syg, offset, 4);
		offset += 4;
		Array.Copy(BitConverter.GetBytes((field.SharedIndexes == null) ? 0 : field.SharedIndexes.Length), 0, syg, offset, 4);
		offset += 4;
		if (field.Name != null)
		{
			offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, field.Name);
		}
		if (field.ahnd != null)
		{
			offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, field.ahnd);
		}
		if (field.FormulaTokens != null)
		{
			Array.Copy(BitConverter.GetBytes(field.FormulaTokens.Length), 0, syg, offset, 4);
			offset += 4;
			Array.Copy(field.FormulaTokens, 0, syg, offset, field.FormulaTokens.Length);
			// The offset skips four extra bytes after the tokens, matching the sizing; those bytes
			// stay zero.
			offset += field.FormulaTokens.Length + 4;
		}
		if (indexSize != 0)
		{
			Array.Copy(BitConverter.GetBytes(field.SharedIndexes.Length * 4), 0, syg, offset, 4);
			offset += 4;
			for (int i = 0; i < field.SharedIndexes.Length; i++)
			{
				Array.Copy(BitConverter.GetBytes(field.SharedIndexes[i]), 0, syg, offset, 4);
				offset += 4;
			}
		}
		if (field.Label != null)
		{
			offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, field.Label);
		}
	}
}
