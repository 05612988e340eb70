/*
 * Holds an offset-tagged, named list of 16-bit values read from a binary stream, plus a format
 * word and flags set by callers.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class GlyphIndexTable2 : LabeledItem
{
	internal GlyphIndexTable2(long startOffset, string name) : base(startOffset, name)
	{
		this.values = new List<ushort>();
	}

	internal ushort Count()
	{
		// A list longer than 65535 entries would wrap when cast to ushort.
		return (ushort)this.values.Count;
	}

	[IndexerName("hrbb")]
	internal ushort this[int valueIndex]
	{
		get
		{
			return this.values[valueIndex];
		}
	}

	internal ushort[] ToArray()
	{
		return this.values.ToArray();
	}

	internal uint GetFlags()
	{
		return this.flags;
	}

	internal void SetFlags(uint value)
	{
		this.flags = value;
	}

	/// <summary>
	/// Seeks to dataLength, reads a 16-bit format, then reads the value list. This replaces the
	/// empty list created in the constructor.
	/// </summary>
	public override void __n4deed728285d7e8fddd012cd(BinaryStreamReader reader)
	{
		reader.SeekTo(dataLength);
		this.format = reader.ReadUInt16();
		this.values = RecordBase.ReadUInt16List(reader);
	}

	private List<ushort> values;

	private ushort format;

	private uint flags;
}
