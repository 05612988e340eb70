/*
 * Builds a fixed 20-byte record with tag 256 from a PivotFieldState. ComputeFlags packs the
 * state's booleans into a flag word, and WriteRecord lays that word out in Data together with
 * further flags, the sort type and three 16-bit numbers.
 */
namespace Aspose.Cells;

internal sealed class ObjectRecord2 : TaggedBlock
{
	internal ObjectRecord2()
	{
		SetTag((short)256);
		SetSize((short)20);
		Data = new byte[GetSize()];
	}

	internal int ComputeFlags(PivotFieldState state)
	{
		// Bit 0x20 is set when ExtFlag5 is false, the reverse of the other flags, and bits 0x40
		// and 0x100 are never set. A state where only ExtFlag5 and IsCalculatedField are true
		// yields 0x2000.
		int flags = 0;
		if (state.IsExtFlag6())
		{
			flags |= 1;
		}
		if (state.IsExtFlag1())
		{
			flags |= 2;
		}
		if (state.IsExtFlag2())
		{
			flags |= 4;
		}
		if (state.IsExtFlag3())
		{
			flags |= 8;
		}
		if (state.IsExtFlag4())
		{
			flags |= 0x10;
		}
		if (!state.IsExtFlag5())
		{
			flags |= 0x20;
		}
		if (state.IsExtFlag10())
		{
			flags |= 0x80;
		}
		if (state.IsExtFlag12())
		{
			flags |= 0x200;
		}
		if (state.IsExtFlag13())
		{
			flags |= 0x400;
		}
		if (state.IsExtFlag14())
		{
			flags |= 0x800;
		}
		if (state.IsExtFlag15())
		{
			flags |= 0x1000;
		}
		if (state.Field.IsCalculatedField)
		{
			flags |= 0x2000;
		}
		else
		{
			flags &= -8193;
		}
		if (state.IsExtFlag11())
		{
			flags |= 0x4000;
		}
		if (state.IsExtFlag16())
		{
			flags |= 0x8000;
		}
		return flags;
	}

	internal void WriteRecord(PivotFieldState state)
	{
		int offset = 0;
		// Only the first two bytes of each BitConverter result are copied; on little-endian
		// machines these are the low-order bytes. Layout: bytes 0-1 flags, 2 extra flags, 3 sort
		// type, 4-5 hidden filter item, 6-7 auto show rank, 8-9 auto sort field, 10-11 0xFF; bytes
		// 12 to 19 are not written.
		System.Array.Copy(System.BitConverter.GetBytes(ComputeFlags(state)), 0, Data, offset, 2);
		int extraFlags = 0;
		if (state.IsExtFlag7())
		{
			extraFlags |= 0x20;
		}
		if (state.IsExtFlag8())
		{
			extraFlags |= 0x40;
		}
		if (state.IsExtFlag9())
		{
			extraFlags |= 0x80;
		}
		Data[offset + 2] = (byte)extraFlags;
		Data[offset + 3] = (byte)state.SortType;
		offset += 4;
		System.Array.Copy(System.BitConverter.GetBytes(state.FindHiddenFilterItem()), 0, Data, offset, 2);
		System.Array.Copy(System.BitConverter.GetBytes(state.GetAutoShowRank()), 0, Data, offset + 2, 2);
		System.Array.Copy(System.BitConverter.GetBytes(state.AutoSortField), 0, Data, offset + 4, 2);
		offset += 6;
		Data[offset++] = byte.MaxValue;
		Data[offset++] = byte.MaxValue;
	}
}
