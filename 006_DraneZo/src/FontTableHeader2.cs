/*
 * Reads and writes a fixed-layout font table header: a 32-bit version followed by sixteen 16-bit
 * metrics, 36 bytes in all. The constructor reads the fields big-endian, and Write emits them in
 * the same order, so a header that was read can be written back field for field.
 */
using System;

internal sealed class FontTableHeader2 : SerializerBase
{
	internal uint Version;

	internal short Metric01;

	internal short Metric02;

	internal short Metric03;

	internal ushort Metric04;

	internal short Metric05;

	internal short Metric06;

	internal short Metric07;

	internal short Metric08;

	internal short Metric09;

	internal short Metric10;

	internal short Metric11;

	internal short Metric12;

	internal short Metric13;

	internal short Metric14;

	internal short Metric15;

	internal ushort Metric16;

	internal FontTableHeader2(ReaderAdapter reader)
	{
		Version = reader.ReadBigEndianUInt32();
		// Only version 65536 is accepted. Any other value throws before a metric is read, leaving
		// the reader just past the four version bytes.
		if (Version != 65536)
		{
			throw new NotSupportedException(StringDecoder2.GetString(1580365289));
		}
		Metric01 = reader.ReadBigEndianInt16();
		Metric02 = reader.ReadBigEndianInt16();
		Metric03 = reader.ReadBigEndianInt16();
		// Metric04 and Metric16 are read unsigned, and the other fourteen metrics are signed.
		Metric04 = reader.ReadBigEndianUInt16();
		Metric05 = reader.ReadBigEndianInt16();
		Metric06 = reader.ReadBigEndianInt16();
		Metric07 = reader.ReadBigEndianInt16();
		Metric08 = reader.ReadBigEndianInt16();
		Metric09 = reader.ReadBigEndianInt16();
		Metric10 = reader.ReadBigEndianInt16();
		Metric11 = reader.ReadBigEndianInt16();
		Metric12 = reader.ReadBigEndianInt16();
		Metric13 = reader.ReadBigEndianInt16();
		Metric14 = reader.ReadBigEndianInt16();
		Metric15 = reader.ReadBigEndianInt16();
		Metric16 = reader.ReadBigEndianUInt16();
	}

	internal override void Write(BinaryPacker writer)
	{
		writer.WriteUInt32(Version);
		writer.WriteInt16(Metric01);
		writer.WriteInt16(Metric02);
		writer.WriteInt16(Metric03);
		writer.WriteInt16(Metric04);
		writer.WriteInt16(Metric05);
		writer.WriteInt16(Metric06);
		writer.WriteInt16(Metric07);
		writer.WriteInt16(Metric08);
		writer.WriteInt16(Metric09);
		writer.WriteInt16(Metric10);
		writer.WriteInt16(Metric11);
		writer.WriteInt16(Metric12);
		writer.WriteInt16(Metric13);
		writer.WriteInt16(Metric14);
		writer.WriteInt16(Metric15);
		writer.WriteInt16(Metric16);
	}
}
