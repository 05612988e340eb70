/*
 * Stores an angle value internally in radians. The degree constructor converts into radians,
 * FormatText converts back to degrees for display, and SerializeBytes writes a fixed tag byte
 * followed by the double.
 */
using System;

internal sealed class FloatValueRecord : NumericRecord
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="data">The record data</param>
    /// <param name="offset">offset</param>
    public FloatValueRecord(byte[] data, int offset) : base(data, offset)
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="timestamp">The value in degrees</param>
    public FloatValueRecord(double timestamp) : base(0d)
    {
        // Input is in degrees and is stored as radians rounded to 4 digits, so later formatting
        // shows the rounded value converted back to degrees.
        SetValue(DiagramValueConverter.DegreesToRadiansRounded(timestamp, 4));
    }

    public override string FormatText(params string[] ps)
    {
        double ts = DiagramValueConverter.RadiansToDegreesRounded(GetValue(), 4);
        return String.Format(StringTable.GetString2(-231418400), DiagramValueConverter.FormatInvariantNumber(ts), StringTable.GetString2(-231418379));
    }

    public override byte[] SerializeBytes()
    {
        byte[] data = new byte[GetLength()];
        // Byte 0 is a fixed tag, and the double's bytes are copied starting at offset 1.
        data[0] = (byte)0x51;
        byte[] ts = BinaryConverter.CreateDoubleBytes(GetValue());
        Array.Copy(ts, 0, data, 1, ts.Length);
        return data;
    }
}
