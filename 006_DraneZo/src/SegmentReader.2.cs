/*
 * Reads bytes in sequence from a window of a ByteBuffer5's array, tracking an absolute read
 * position, the bytes left and the window's starting length. Initialize fills in a missing start
 * or count, checks that the window fits the source, and points the reader at its data. ReadByte
 * and ReadBytes then advance Offset and shrink Remaining together. The id-based field overrides
 * let outside code read or overwrite these fields directly.
 */
using System;

internal sealed class SegmentReader : ByteStreamReader
{
	public byte[] Buffer;

	public int Offset;

	public int Remaining;

	public int Count;

	public SegmentReader(ByteBuffer5 source, Tolerance<int> start, Tolerance<int> count)
	{
		Initialize(this, source, start, count);
	}

	protected static void Initialize(SegmentReader reader, ByteBuffer5 source, Tolerance<int> start, Tolerance<int> count)
	{
		// Example with source.length 10: no start and no count give the window 0 to 10, and start
		// 3 alone gives count 7. Start 3 with count 8 reaches 11 and throws.
		if (!start.HasValue)
		{
			start = new Tolerance<int>(0, true);
		}
		if (!count.HasValue)
		{
			count = new Tolerance<int>(source.length - start.Value, true);
		}
		if (start.Value < 0 || count.Value < 0 || start.Value + count.Value > source.length)
		{
			throw ExceptionWrapper.Wrap(ErrorCode2.ArgumentOutOfRange);
		}
		reader.Buffer = source.data;
		// Offset is an absolute index into Buffer, so reads begin at start.Value rather than at 0.
		reader.Offset = start.Value;
		reader.Remaining = count.Value;
		reader.Count = count.Value;
	}

	public override int ReadByte()
	{
		// Returns the byte as an int from 0 to 255; at the end of the window it throws EndOfData
		// instead of returning a marker value.
		if (Remaining == 0)
		{
			throw ExceptionWrapper.Wrap(new EndOfData());
		}
		Remaining--;
		return Buffer[Offset++];
	}

	public override int ReadBytes(ByteBuffer5 target, int offset, int count)
	{
		if (offset < 0 || count < 0 || offset + count > target.length)
		{
			throw ExceptionWrapper.Wrap(ErrorCode2.ArgumentOutOfRange);
		}
		int available = Remaining;
		// A request larger than what is left is cut down: with 5 bytes left, asking for 8 copies 5
		// and returns 5, and the next call throws.
		if (count > available)
		{
			count = available;
		}
		// A request for 0 bytes throws EndOfData as well, even when bytes remain.
		if (count == 0)
		{
			throw ExceptionWrapper.Wrap(new EndOfData());
		}
		Array.Copy(Buffer, Offset, target.data, offset, count);
		// Offset and Remaining move together, so Offset + Remaining stays constant, while Count
		// keeps the starting window length.
		Offset += count;
		Remaining -= count;
		return count;
	}

	public override double SetNumberField(string name, int id, double value, bool strict)
	{
		switch (id)
		{
		// These setters truncate the double to int and change the fields without the range check
		// that Initialize performs.
		case 5393365:
			Remaining = (int)value;
			return value;
		case 5594516:
			Offset = (int)value;
			return value;
		case 400509660:
			Count = (int)value;
			return value;
		default:
			return base.SetNumberField(name, id, value, strict);
		}
	}

	public override object SetField(string name, int id, object value, bool strict)
	{
		switch (id)
		{
		default:
			return base.SetField(name, id, value, strict);
		case 5393365:
			Remaining = ValueConverter2.ToInt32(value);
			return value;
		case 5594516:
			Offset = ValueConverter2.ToInt32(value);
			return value;
		case 400509660:
			Count = ValueConverter2.ToInt32(value);
			return value;
		// Buffer can be replaced only here, under id 98.
		case 98:
			Buffer = (byte[])value;
			return value;
		}
	}

	public override object GetField(string name, int id, bool strict, bool asMethod, bool throwIfMissing)
	{
		return id switch
		{
			243225909 => new PropertyAccessor(this, StringTable5.Lookup(-843928217), id), 
			5393365 => Remaining, 
			1763375486 => new PropertyAccessor(this, StringTable5.Lookup(-843928201), id), 
			5594516 => Offset, 
			400509660 => Count, 
			98 => Buffer, 
			_ => base.GetField(name, id, strict, asMethod, throwIfMissing), 
		};
	}

	public override double GetNumberField(string name, int id, bool strict, bool throwIfMissing)
	{
		return id switch
		{
			5393365 => Remaining, 
			5594516 => Offset, 
			400509660 => Count, 
			_ => base.GetNumberField(name, id, strict, throwIfMissing), 
		};
	}

	public override void ListProperties(ElementList3<string> names)
	{
		// Adds four names ahead of the names the base class lists.
		names.Add(StringTable5.Lookup(-843929372));
		names.Add(StringTable5.Lookup(-844398093));
		names.Add(StringTable5.Lookup(-844725024));
		names.Add(StringTable5.Lookup(-844752831));
		base.ListProperties(names);
	}
}
