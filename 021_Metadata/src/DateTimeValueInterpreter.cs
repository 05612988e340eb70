/*
 * Converts string property values to DateTime with one exact format given at construction, and
 * turns DateTime values back into strings in that same format; any other input type yields null.
 */
using GalnoRas.Metadata.Common;

internal class DateTimeValueInterpreter : ValueInterpreter
{
    private readonly string _dateTimeFormat;

    internal DateTimeValueInterpreter(string dateTimeFormat)
    {
        this._dateTimeFormat = dateTimeFormat;
    }

    public override MetadataPropertyType InterpretedValueType => MetadataPropertyType.DateTime;

    internal override PropertyValue InterpretValue(PropertyValue value)
    {
        // A null provider means the current culture is used.
        if (value.Type == MetadataPropertyType.String
            && System.DateTime.TryParseExact(CorrectValue((string)value.RawValue), _dateTimeFormat, null, System.Globalization.DateTimeStyles.None, out System.DateTime dateTime))
        {
            return new PropertyValue(dateTime);
        }

        return null;
    }

    internal override PropertyValue UninterpretValue(PropertyValue value)
    {
        if (value.Type == MetadataPropertyType.DateTime)
        {
            return new PropertyValue(((System.DateTime)value.RawValue).ToString(_dateTimeFormat));
        }

        return null;
    }

    private string CorrectValue(string dateTimeValue)
    {
        // Extra trailing characters are cut so that only a prefix as long as the format is parsed:
        // with an 8-character format, a 12-character value is read from its first 8.
        if (dateTimeValue.Length > _dateTimeFormat.Length)
        {
            return dateTimeValue.Substring(0, _dateTimeFormat.Length);
        }

        return dateTimeValue;
    }
}
