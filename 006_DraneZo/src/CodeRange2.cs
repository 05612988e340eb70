/*
 * Keeps 16-bit codes that Read loads from a binary stream, exposing their count and an array copy.
 */
using System.Collections.Generic;
using System.Linq;
sealed class CodeRange2 : RecordBase
{
	private System.Collections.Generic.List<ushort> codes = new System.Collections.Generic.List<ushort>();

	internal CodeRange2(long offset, long length)
		: base(offset, length)
	{
	}

	internal int CodeCount()
	{
		return codes.Count;
	}

	internal ushort[] GetCodes()
	{
		return codes.ToArray();
	}

	public override void Read(BinaryStreamReader reader)
	{
		// Moves the reader to dataLength first.
		reader.SeekTo(dataLength);
		codes = RecordBase.ReadUInt16List(reader);
	}
}
