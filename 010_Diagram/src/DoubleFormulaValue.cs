/*
 * A numeric record whose stored value is in days but is entered and shown in weeks. The double
 * constructor converts weeks to days, and FormatText converts back before formatting invariantly.
 * SerializeBytes writes a one-byte tag followed by the stored double.
 */
using System;

internal sealed class DoubleFormulaValue : NumericRecord
{
    public DoubleFormulaValue(byte[] n, int o) : base(n, o)
    {
    }

    public DoubleFormulaValue(double q) : base(0d)
    {
        SetValue(DiagramValueConverter.WeeksToDays(q, 4));
    }

    public override System.String FormatText(params System.String[] param)
    {
        double value = DiagramValueConverter.DaysToWeeks(GetValue(), 4);
        return string.Format(StringTable.GetString2(-231418400), DiagramValueConverter.FormatInvariantNumber(value), StringTable.GetString2(-231450642));
    }

    public override Byte[] SerializeBytes()
    {
        // The buffer is sized by GetLength. It must hold the tag byte plus all bytes of the double
        // copied in from offset 1.
        byte[] valueByteArray = new byte[GetLength()];
        valueByteArray[0] = 43;
        byte[] arrayValueBytes = BinaryConverter.CreateDoubleBytes(GetValue());
        Array.Copy(arrayValueBytes, 0, valueByteArray, 1,
                            arrayValueBytes.Length);
        return valueByteArray;
    }
}
