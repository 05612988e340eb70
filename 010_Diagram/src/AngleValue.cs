/*
 * Stores one double as a feet-and-inches length. It is built from feet plus inches, formats as a
 * whole-feet figure and an inches remainder, and serializes as a tag byte followed by the double's
 * bytes.
 */
using System;

internal sealed class AngleValue : NumericRecord {
    public AngleValue(byte[] data, int offset) : base(data, offset) {
    }

    public AngleValue(double feet, double inches) : base(0.0) {
        this.SetValue(DiagramValueConverter.FeetToInchesAlternate(feet, 4) + inches);
    }

    public override string FormatText(params string[] args) {
        // Feet is the converter's result cut to a whole number. Inches is the remainder mod 12, so
        // 30 gives 6, and -30 gives -6 because C# keeps the dividend's sign.
        double feet = (double) ((int) DiagramValueConverter.InchesToFeetOther(this.GetValue(), 4));
        double inches = this.GetValue() % 12.0;
        return string.Format(StringTable.GetString2(-231454667), new object[] {
            DiagramValueConverter.FormatInvariantNumber(feet),
            StringTable.GetString2(-231453526),
            DiagramValueConverter.FormatInvariantNumber(inches),
            StringTable.GetString2(-231453533)
        });
    }

    public override byte[] SerializeBytes() {
        // Byte 0 holds tag 67 and the double starts at byte 1, so GetLength must leave room for
        // both or Array.Copy throws.
        byte[] array = new byte[this.GetLength()];
        array[0] = 67;
        byte[] valueBytes = BinaryConverter.CreateDoubleBytes(this.GetValue());
        Array.Copy(valueBytes, 0, array, 1, valueBytes.Length);
        return array;
    }
}
