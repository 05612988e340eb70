//Defines a real value record.
internal sealed class RealValue : NumericRecord
{
    //Supports initialization by data buffer and starting position.
    //
    //  The buffer of data used to initialize the record.
    //  The starting position of data within buffer.
    public RealValue(byte[] data, int position) : base(data, position)
    {
    }

    //Supports initialization by value.
    //
    //  The value to encapsulate within the record.
    public RealValue(double value) : base(0.0)
    {
        // The value given in hours is stored as days, rounded to 4 places. FormatText converts it
        // back to hours.
        SetValue(DiagramValueConverter.HoursToDays(value, 4));
    }

    //Returns a formated representation of the value encapsulated within the record.
    //
    //  An array of formatting specifier parameters, if any are required.
    //  A formated representation of the value encapsulated within the record.
    public override string FormatText(params string[] parameters)
    {
        double value = DiagramValueConverter.DaysToHours(GetValue(), 4);
        return string.Format(StringTable.GetString2(-231418400), DiagramValueConverter.FormatInvariantNumber(value), StringTable.GetString2(-231450843));
    }

    //Returns the entire record as bytes.
    //
    //  The record bytes.
    public override byte[] SerializeBytes()
    {
        byte[] bytes = new byte[GetLength()];
        // The first byte is the record tag 45, and the double value is stored in the bytes that
        // follow.
        bytes[0] = 45;

        byte[] valueBytes = BinaryConverter.CreateDoubleBytes(GetValue());
        System.Array.Copy(valueBytes, 0, bytes, 1, valueBytes.Length);

        return bytes;
    }
}
