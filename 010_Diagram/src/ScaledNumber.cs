//Defines a scaled number record.
internal sealed class ScaledNumber : RecordBase
{
    private double value;
    //Initializes a new instance of the record.
    //
    //  The buffer of bytes from which to initialize the record.
    //  The position within the buffer of data.
    public ScaledNumber(byte[] data, int position) : base(11)
    {
        // The double starts one byte into the record, after the tag byte.
        value = BinaryConverter.ReadDoubleValue(data, position + 1);
    }

    //Returns a formated representation of the value encapsulated within the record.
    //
    //  An array of formatting specifier parameters, if any are required.
    //  The formatted value.
    public override string FormatText(params string[] parameters)
    {
        // The value is stored in square inches and shown in acres, rounded to 4 places.
        double converted = DiagramValueConverter.SquareInchesToAcres(value, 4);
        return string.Format(StringTable.GetString2(-231418418), DiagramValueConverter.FormatInvariantNumber(converted));
    }
}
