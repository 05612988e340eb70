/*
 * Numeric record holding one double, built either from bytes or from two numbers combined through
 * DiagramValueConverter. It is shown as text split into a whole part and a remainder, and
 * serialized as a 0x31 marker followed by the double's bytes.
 */
using System;

internal sealed class DoubleValue5 : NumericRecord
{
    internal DoubleValue5(byte[] bytes, int idx) : base(bytes, idx)
    {
    }

    internal DoubleValue5(double x, double y) : base(0.0)
    {
        this.SetValue((DiagramValueConverter.PicasToInches(x + DiagramValueConverter.InchesToFeetAlternate(y, 4), 4)));
    }

    public override string FormatText(params string[] args)
    {
        double doubleOfSeconds = DiagramValueConverter.InchesToPicas(this.GetValue(), 4);
        // The cast truncates toward zero, so 3.75 gives 3 and a remainder of 0.75 passed to the
        // converter below, while -3.75 gives -3 and -0.75.
        double seconds = (int)doubleOfSeconds;
        double microsec = DiagramValueConverter.FeetToInchesOther(doubleOfSeconds - seconds, 4);
        return String.Format(StringTable.GetString2(-231421975), DiagramValueConverter.FormatInvariantNumber(seconds), StringTable.GetString2(-231453848), DiagramValueConverter.FormatInvariantNumber(microsec));
    }

    public override byte[] SerializeBytes()
    {
        // GetLength must be at least one plus the double's byte count, or Array.Copy below throws.
        byte[] retArr = new byte[this.GetLength()];
        retArr[0] = 0x31;
        byte[] temArr = BinaryConverter.CreateDoubleBytes(this.GetValue());
        Array.Copy(temArr, 0, retArr, 1, temArr.Length);
        return retArr;
    }
}
