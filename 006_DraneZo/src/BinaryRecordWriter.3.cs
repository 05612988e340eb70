/*
 * Holds a table of byte offsets for a fixed binary record layout, and a BinaryWriter over a stream
 * that is rewound to its start.
 */
using System.IO;

internal sealed class BinaryRecordWriter
{
	internal static readonly int Offset1 = 0;
	/// <summary>
	/// Static readonly fields initialize in textual order, so each offset adds a 4-byte step to the
	/// one above it, ending with Offset18 at 84.
	/// </summary>
	internal static readonly int Offset2 = BinaryRecordWriter.Offset1 + 4;
	internal static readonly int Offset3 = BinaryRecordWriter.Offset2 + 4;
	internal static readonly int Offset4 = BinaryRecordWriter.Offset3 + 4;
	internal static readonly int Offset5 = BinaryRecordWriter.Offset4 + 4;
	internal static readonly int Offset6 = BinaryRecordWriter.Offset5 + 4;
	internal static readonly int Offset7 = BinaryRecordWriter.Offset6 + 4;
	/// <summary>
	/// A 12-byte gap after Offset7 (24) puts Offset8 at 36; another gap after Offset16 (68) puts
	/// Offset17 at 80.
	/// </summary>
	internal static readonly int Offset8 = BinaryRecordWriter.Offset7 + 12;
	internal static readonly int Offset9 = BinaryRecordWriter.Offset8 + 4;
	internal static readonly int Offset10 = BinaryRecordWriter.Offset9 + 4;
	internal static readonly int Offset11 = BinaryRecordWriter.Offset10 + 4;
	internal static readonly int Offset12 = BinaryRecordWriter.Offset11 + 4;
	internal static readonly int Offset13 = BinaryRecordWriter.Offset12 + 4;
	internal static readonly int Offset14 = BinaryRecordWriter.Offset13 + 4;
	internal static readonly int Offset15 = BinaryRecordWriter.Offset14 + 4;
	internal static readonly int Offset16 = BinaryRecordWriter.Offset15 + 4;
	internal static readonly int Offset17 = BinaryRecordWriter.Offset16 + 12;
	internal static readonly int Offset18 = BinaryRecordWriter.Offset17 + 4;
	private BinaryWriter writer;
	
	public BinaryRecordWriter(Stream stream)
	{
		// Setting Position needs a seekable stream; every write then starts at byte 0.
		stream.Position = 0L;
		writer = new BinaryWriter(stream);
	}
}
