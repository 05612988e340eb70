/*
 * Stores a number in inches, converting from metres when created and back to metres for its text.
 * It serializes as a tag byte followed by the double's bytes.
 */
using System;

/// <summary>
/// Numeric record stored in inches and shown in metres
/// </summary>
internal sealed class NumericValue : NumericRecord {

	public NumericValue(byte[] data, int offset) : base(data, offset) {
	}

	/// <summary>
	/// The base starts at 0. SetValue then stores the converted inch value, using the same
	/// precision argument as FormatText.
	/// </summary>
	public NumericValue(double value) : base(0d) {
		SetValue(DiagramValueConverter.MetresToInches(value, 4));
	}

	public override string FormatText(params string[] args) {
		double metres = DiagramValueConverter.InchesToMetres(GetValue(), 4);
		return string.Format(StringTable.GetString2(-231418400), DiagramValueConverter.FormatInvariantNumber(metres), StringTable.GetString2(-231453562));
	}

	public override byte[] SerializeBytes() {
		// The buffer size comes from GetLength. Byte 0 is the tag 71, and the double's bytes are
		// copied from offset 1.
		byte[] result = new byte[GetLength()];
		result[0] = 71;
		byte[] valueBytes = BinaryConverter.CreateDoubleBytes(GetValue());
		Array.Copy(valueBytes, 0, result, 1, valueBytes.Length);
		return result;
	}
}
