/*
 * Parses and rebuilds a binary point record. It has a 7-byte header, made of a marker byte, two
 * flag bytes and a 32-bit point count, followed by two 8-byte doubles per point.
 */
using System;
using System.IO;

internal sealed class PointArrayRecord : RecordBase
{
	private byte typeFlag;

	private byte formatFlag;

	private int pointCount;

	private double[] values;

	public PointArrayRecord(byte[] data, int offset)
		: base(0)
	{
		typeFlag = data[offset + 1];
		formatFlag = data[offset + 2];
		pointCount = BinaryConverter.ReadInt32(data, offset + 3);
		// Rejects counts needing more 16-byte pairs than remain. With 50 bytes at offset 0,
		// (50−7)/16 = 2, so a count of 3 throws.
		long available = ((long)data.Length - offset - 7) / 16;
		if (pointCount < 0 || pointCount > available)
		{
			throw new InvalidDataException("Point count exceeds the record data.");
		}
		values = new double[pointCount * 2];
		for (int i = 0; i < values.Length; i++)
		{
			if (data.Length >= offset + 7 + 8 * i + 8)
			{
				values[i] = BinaryConverter.ReadDoubleValue(data, offset + 7 + 8 * i);
			}
		}
		// Two points give four values, so the length is 7 + 32 = 39.
		SetLength(7 + 8 * values.Length);
	}

	public override string FormatText(params string[] args)
	{
		string text = StringTable.GetString2(-231395671) + typeFlag + StringTable.GetString2(-231421945) + formatFlag;
		for (int i = 0; i < values.Length; i++)
		{
			text = text + StringTable.GetString2(-231421945) + DiagramValueConverter.FormatInvariantNumber(values[i]);
		}
		return text + StringTable.GetString2(-231417482);
	}

	public override byte[] SerializeBytes()
	{
		byte[] array = new byte[GetLength()];
		// The first byte is always written as 139, whatever byte the source record held at that
		// position.
		array[0] = 139;
		array[1] = typeFlag;
		array[2] = formatFlag;
		Array.Copy(BitConverter.GetBytes(pointCount), 0, array, 3, 4);
		for (int i = 0; i < values.Length; i++)
		{
			byte[] array2 = BinaryConverter.CreateDoubleBytes(values[i]);
			Array.Copy(array2, 0, array, 7 + 8 * i, array2.Length);
		}
		return array;
	}
}
