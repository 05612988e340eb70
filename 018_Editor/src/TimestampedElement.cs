/*
 * Base for flow and phrasing elements that carry a label and a timestamp and accept any child
 * without a category check. WriteAttributes writes the timestamp, formatted by FormatDateTime,
 * when it differs from DateTime.MinValue, and writes the label whenever it is non-null.
 */
using System;

internal abstract class TimestampedElement : Element3
{
    protected TimestampedElement()
    {
    }

    #region Private static members

    private static String FormatDateTime(DateTime date)
    {
        String formatted = date.ToString(StringResolver.bsm(-1069196571));
        // A value whose time of day is exactly midnight gets only the date pattern; any other time
        // appends a separator, the time pattern and a suffix.
        if (date.TimeOfDay != TimeSpan.Zero)
        {  // if contains time info
            formatted = string.Concat(formatted, StringResolver.bsm(-1069069169),
                date.ToString(StringResolver.bsm(-1069196556)), StringResolver.bsm(-1069196667));
        }
        return formatted;
    }

    #endregion

    #region Private members

    private String label;
    private DateTime timestamp;

    #endregion

    #region Public & internal members

    public String GetLabel()
    {
        return label;
    }

    public void SetLabel(String value)
    {
        label = value;
    }

    public DateTime GetTimestamp()
    {
        return timestamp;
    }

    public void SetTimestamp(DateTime value)
    {
        timestamp = value;
    }

    #endregion

    #region XmlNode overrides

    /// <inheritdoc />
    public override ElementCategory GetCategory()
    {
        return ElementCategory.Flow | ElementCategory.Phrasing;
    }

    protected internal override void PrependText<T>(T child)
    {
    }

    /// <inheritdoc />
    protected internal override void WriteAttributes(ISerializationOptions options)
    {
        // DateTime.MinValue is the field's default, so a timestamp that was never set is not
        // written.
        if (timestamp != DateTime.MinValue)
            Attributes.SetAttribute(StringResolver.bsm(-1069093347), FormatDateTime(timestamp));
        if (label != null)
            Attributes.SetAttribute(StringResolver.bsm(-1069104050), label);
    }

    #endregion
}
