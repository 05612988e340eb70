/*
 * A numeric record that keeps its value in inches, takes and shows it in millimetres, and
 * serializes as a one-byte 'F' tag followed by the double's bytes.
 */
using System;

/// <summary>
///  Double precision value record.
/// </summary>
sealed class DoubleValue6 : NumericRecord
{
    #region construction functions

    public DoubleValue6(byte[] m, int off)
        : base(m, off)
    {
    }

    public DoubleValue6(double d)
        : base(0d)
    {
        SetValue(DiagramValueConverter.MillimetresToInches(d, 4));
    }

    #endregion construction functions

    public override string FormatText(params string[] vArgs)
    {
        double f = DiagramValueConverter.InchesToMillimetres(GetValue(), 4);
        return string.Format(StringTable.GetString2(-231418400), DiagramValueConverter.FormatInvariantNumber(f), StringTable.GetString2(-231453516));
    }

    public override byte[] SerializeBytes()
    {
        byte[] b = new byte[GetLength()];
        b[0] = (byte)'F';

        byte[] bb = BinaryConverter.CreateDoubleBytes(GetValue());
        // The value starts at index 1, after the tag; GetLength() must cover the tag plus all of
        // bb, or Array.Copy throws.
        System.Array.Copy(bb, 0, b, 1, bb.Length);

        return b;
    }
}
