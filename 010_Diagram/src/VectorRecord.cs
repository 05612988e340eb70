using System;

/// <summary>
/// This type defines a row of data holding a position pair, two flag bytes and a list of values.
/// </summary>
internal sealed class VectorRecord : RecordBase
{
	/// <summary>
	/// X value.
	/// </summary>
	private double xValue;

	/// <summary>
	/// Y value.
	/// </summary>
	private Int16 yValue;

	/// <summary>
	/// First flag byte.
	/// </summary>
	private byte firstFlag;

	/// <summary>
	/// Second flag byte.
	/// </summary>
	private byte secondFlag;

	/// <summary>
	/// Count that determines the number of values.
	/// </summary>
	private int valueCount;

	/// <summary>
	/// Values, four per counted entry.
	/// </summary>
	private double[] values;

	/// <summary>
	/// Row constructor.
	/// </summary>
	/// <param name="data">Source data array.</param>
	/// <param name="offset">Offset in source data array.</param>
	public VectorRecord(byte[] data, int offset)
		: base(0)
	{
		xValue = BinaryConverter.ReadDoubleValue(data, offset + 1);
		yValue = BinaryConverter.ReadInt16(data, offset + 9);
		// The flags sit at offsets 11 and 12 and the count at 13, directly after the Int16 at
		// offsets 9 and 10.
		firstFlag = data[offset + 17 - 6];
		secondFlag = data[offset + 18 - 6];
		valueCount = BinaryConverter.ReadInt32(data, offset + 19 - 6);

		// Each counted entry holds four doubles, or 32 bytes, after the 17-byte header, so a count
		// larger than the remaining data is rejected before any array is allocated.
		long availableBytes = Math.Max(0L, (long)data.Length - offset - 17);
		if (valueCount < 0 || valueCount > availableBytes / 32)
			throw new ArgumentOutOfRangeException("data", "Value count does not fit the record data.");

		values = new double[valueCount * 4];
		for (int i = 0; i < values.Length; i++)
		{
			// A value is read only when the array holds all of its eight bytes; otherwise it stays
			// zero.
			if (data.Length >= offset + 17 + 8 * i + 8)
				values[i] = BinaryConverter.ReadDoubleValue(data, offset + 17 + 8 * i);
		}

		// The length follows the values read, for example a count of 2 gives 8 values and 17 + 64
		// = 81 bytes.
		SetLength(17 + (8 * values.Length));
	}

	/// <summary>
	/// Provide contents as string.
	/// </summary>
	/// <param name="strs">Not used.</param>
	/// <returns>Returns row contents in string type.</returns>
	public override string FormatText(params string[] strs)
	{
		string outStr = StringTable.GetString2(-231421921) + DiagramValueConverter.FormatInvariantNumber(xValue) +
			StringTable.GetString2(-231421945) + yValue + StringTable.GetString2(-231421945) + firstFlag +
			StringTable.GetString2(-231421945) + secondFlag;
		for (int i = 0; i < values.Length; i++)
			outStr += StringTable.GetString2(-231421945) + DiagramValueConverter.FormatInvariantNumber(values[i]);
		outStr += StringTable.GetString2(-231417482);
		return outStr;
	}
	/// <summary>
	/// Get row contents in byte type.
	/// </summary>
	/// <returns>Row contents.</returns>
	public override byte[] SerializeBytes()
	{
		byte[] rowData = new byte[GetLength()];

		// The type byte is written only here; the constructor never reads offset 0.
		rowData[0] = 138;	// Row type

		byte[] tempdata = BinaryConverter.CreateDoubleBytes(xValue);

		Array.Copy(tempdata, 0, rowData, 1, tempdata.Length);
		Array.Copy(BitConverter.GetBytes(yValue), 0, rowData, 9, 2);

		rowData[17 - 6] = firstFlag;
		rowData[18 - 6] = secondFlag;

		Array.Copy(BitConverter.GetBytes(valueCount), 0, rowData, 19 - 6, 4);

		for (int i = 0; i < values.Length; i++)
		{
			tempdata = BinaryConverter.CreateDoubleBytes(values[i]);
			Array.Copy(tempdata, 0, rowData, 17 + 8 * i, tempdata.Length);
		}
		return rowData;
	}
}
