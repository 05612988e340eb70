/*
 * Parses a big-endian hhea table of exactly 36 bytes, rejecting any other version or length, and
 * keeps its fields in memory. Six metrics are private behind getters and setters; each setter
 * writes the new value into the table bytes at that field's offset and then updates the cached
 * copy. The public fields are filled only while parsing, and assigning them does not call the byte
 * writers.
 */
using System;

/// <summary>
/// See http://www.microsoft.com/typography/otspec/hhea.htm
/// </summary>
internal sealed class HheaTable : TableWriter
{
	public int Version;
	private short mnAscent;
	private short mnDescent;
	public short LineGap;
	private ushort mnAdvanceWidthMax;
	private short mnMinLeftSideBearing;
	private short mnMinRightSideBearing;
	private short mnXMaxExtent;
	public short CaretSlopeRise;
	public short CaretSlopeRun;
	public short CaretOffset;
	public short MetricDataFormat;
	public ushort NumberOfHMetrics;

	public HheaTable(byte[] data)
		: base(FourCc.KnownTag04, data)
	{
		BigEndianReader r = new BigEndianReader(data);

		Version = r.ReadInt32();
		// Only version 1.0, stored as 0x00010000, is accepted.
		if (Version != 0x00010000)
		{
			throw new InvalidOperationException(string.Format("hhea table version(0x{0:x8}) mismatch(0x{1:x8})",
				Version, 0x00010000));
		}

		mnAscent = r.ReadInt16();
		mnDescent = r.ReadInt16();
		LineGap = r.ReadInt16();
		mnAdvanceWidthMax = r.ReadUInt16();
		mnMinLeftSideBearing = r.ReadInt16();
		mnMinRightSideBearing = r.ReadInt16();
		mnXMaxExtent = r.ReadInt16();
		CaretSlopeRise = r.ReadInt16();
		CaretSlopeRun = r.ReadInt16();
		CaretOffset = r.ReadInt16();

		// Four reserved 16-bit values are read and discarded.
		for (int i = 0; i < 4; i++)
		{
			r.ReadInt16();
		}

		MetricDataFormat = r.ReadInt16();

		NumberOfHMetrics = r.ReadUInt16();

		// The data must end exactly after numberOfHMetrics: 4 + 16 × 2 = 36 bytes.
		if (data.Length != r.GetPosition())
		{
			throw new InvalidOperationException("Invald length({0})");
		}
	}

	public short GetAscender()
	{
		return mnAscent;
	}

	public void SetAscender(short value)
	{
		// Offset 4 follows the 4-byte version; the other setters use 6, 10, 12, 14 and 16,
		// matching the read order above, with lineGap at 8.
		WriteInt16Value(4, value);
		mnAscent = value;
	}

	public short GetDescender()
	{
		return mnDescent;
	}

	public void SetDescender(short value)
	{
		WriteInt16Value(6, value);
		mnDescent = value;
	}

	public ushort GetAdvanceWidthMax()
	{
		return mnAdvanceWidthMax;
	}

	public void SetAdvanceWidthMax(ushort value)
	{
		WriteUInt16Value(10, value);
		mnAdvanceWidthMax = value;
	}

	public short GetMinLeftSideBearing()
	{
		return mnMinLeftSideBearing;
	}

	public void SetMinLeftSideBearing(short value)
	{
		WriteInt16Value(12, value);
		mnMinLeftSideBearing = value;
	}

	public short GetMinRightSideBearing()
	{
		return mnMinRightSideBearing;
	}

	public void SetMinRightSideBearing(short value)
	{
		WriteInt16Value(14, value);
		mnMinRightSideBearing = value;
	}

	public short GetXMaxExtent()
	{
		return mnXMaxExtent;
	}

	public void SetXMaxExtent(short value)
	{
		WriteInt16Value(16, value);
		mnXMaxExtent = value;
	}
}
