/*
 * Pairs an expression value with a date, built either from the two parts or from a DateTime
 * through DateFactory. Open encodes the pair as a DerSequence of the value then the date.
 */
using System;

internal sealed partial class DatedValue : WritableContent
{
    private readonly ExpressionNode dateValue;

    private readonly ArgsContext sourceValue;

    public DatedValue(ExpressionNode value, DateTime dateTime)
        : this(value, (ArgsContext)DateFactory.CreateCdaFromDate(dateTime))
    {
    }

    /// <summary>
    /// Both arguments are required; a null one throws ArgumentNullException.
    /// </summary>
    public DatedValue(ExpressionNode value, ArgsContext date)
    {
        dateValue = value ?? throw new ArgumentNullException(StringTable.xjd(-301957656));
        sourceValue = date ?? throw new ArgumentNullException(StringTable.xjd(-301957659));
    }

    /// <summary>
    /// Null returns null, and an existing DatedValue is returned as is. Anything else is first
    /// converted by Asn1Collection.FromObject.
    /// </summary>
    public static DatedValue GetInstance(object obj)
    {
        if (obj == null)
        {
            return null;
        }

        if (obj is DatedValue)
        {
            return (DatedValue)obj;
        }

        return new DatedValue(Asn1Collection.FromObject(obj));
    }

    public static DatedValue FromExpression(CellRangeExpression obj, bool isDate1904)
    {
        return new DatedValue(Asn1Collection.FromStream(obj, isDate1904));
    }

    public static DatedValue FromExpressionOptional(CellRangeExpression obj, bool isDate1904)
    {
        return new DatedValue(Asn1Collection.FromStreamOptional(obj, isDate1904));
    }

    public ExpressionNode GetDateValue()
    {
        return dateValue;
    }

    public ArgsContext GetSourceValue()
    {
        return sourceValue;
    }

    public DateTime GetDateTime()
    {
        return sourceValue.qjn();
    }

    /// <summary>
    /// Builds a new DerSequence on each call, with the value first and the date second.
    /// </summary>
    public override BinaryObject Open()
    {
        return new DerSequence(dateValue, sourceValue);
    }
}
