/// <summary>
/// NumericRecord variant that formats its value rounded to four decimals, prefixed by "A" and
/// followed by "x" and "deg", and that serializes with tag byte 44 instead of 32.
/// </summary>
internal sealed class RoundedNumericRecord : NumericRecord
{
    public RoundedNumericRecord(byte[] data, int offset) : base(data, offset)
    {
    }
    public RoundedNumericRecord(double value) : base(value)
    {
    }
    public override string FormatText(params string[] args)
    {
        // Example: 1.234567 rounds to 1.2346 before formatting.
        double num = System.Math.Round(this.GetValue(), 4);
        return string.Format("A{0}x{1}", DiagramValueConverter.FormatInvariantNumber(num), "deg");
    }
    public override byte[] SerializeBytes()
    {
        byte[] array = new byte[this.GetLength()];
        array[0] = 44;
        byte[] array2 = BinaryConverter.CreateDoubleBytes(this.GetValue());
        System.Array.Copy(array2, 0, array, 1, array2.Length);
        return array;
    }
}
