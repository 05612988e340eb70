/// <summary>
/// Record holding one double, of kind 9 by default or of a given kind. It reads the value from the
/// byte after a tag byte, serializes as tag 32 followed by the double's bytes, resolves to a Number
/// TransformState, and adds itself to an item collection when applied.
/// </summary>
internal class NumericRecord : RecordBase
{
    private double value;
    public NumericRecord(byte[] data, int offset) : base(9)
    {
        // Needs at least offset + 9 bytes: one tag byte and an 8-byte double. Shorter data leaves
        // the value at 0. Example: offset 10 requires a Length of 19 or more.
        if (data.Length > offset + 8)
        {
            this.SetValue(BinaryConverter.ReadDoubleValue(data, offset + 1));
        }
    }
    public NumericRecord(double value) : base(9)
    {
        this.SetValue(value);
    }
    public NumericRecord(double value, int kind) : base(kind)
    {
        this.SetValue(value);
    }
    public double GetValue()
    {
        return this.value;
    }
    public void SetValue(double value)
    {
        this.value = value;
    }
    public override string FormatText(params string[] args)
    {
        return DiagramValueConverter.FormatInvariantNumber(this.GetValue());
    }
    public override byte[] SerializeBytes()
    {
        byte[] array = new byte[this.GetLength()];
        array[0] = 32;
        byte[] array2 = BinaryConverter.CreateDoubleBytes(this.value);
        System.Array.Copy(array2, 0, array, 1, array2.Length);
        return array;
    }
    public override TransformState Resolve(params TransformState[] states)
    {
        TransformState result = new TransformState(NumberKind.Number, this.GetValue());
        return result;
    }
    public override void ApplyTo(ItemCollection3 items, StateStack stack)
    {
        items.AddItem(this);
    }
}
