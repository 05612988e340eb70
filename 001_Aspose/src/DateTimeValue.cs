/*
 * Holds a time as one of two ASN.1 forms, an Asn1UtcTime or an ArgsContext, and turns it back into
 * a DateTime or text. The constructors check or choose the form, and FromAsn1Object accepts an
 * existing instance or either form. Every read of the UTC form uses the window ending at 2049.
 */
using System;
using System.Globalization;

internal sealed class DateTimeValue : WritableContent, IAsn1Choice
{
    private readonly BinaryObject value;

    public DateTimeValue(ArgsContext c)
    {
        value = c ?? throw new ArgumentNullException("retrievalTime cannot be null");
    }

    public DateTimeValue(Asn1UtcTime c)
    {
        if (c == null)
        {
            throw new ArgumentNullException("dateTime cannot be null");
        }
        // The result is discarded, so the call matters only for any exception it raises, which
        // then comes from the constructor rather than from a later read.
        c.GetDateTimeInWindow(2049);
        value = c;
    }

    public DateTimeValue(DateTime c)
    {
        // The year is tested after conversion to UTC. Years 1950 to 2049 inclusive go to
        // CreateJzgFromDate, while 1949 or 2050 go to CreateCdaFromDate.
        DateTime dateTime = c.ToUniversalTime();
        if (dateTime.Year < 1950 || dateTime.Year > 2049)
        {
            value = DateFactory.CreateCdaFromDate(dateTime);
        }
        else
        {
            value = DateFactory.CreateJzgFromDate(dateTime);
        }
    }

    public static DateTimeValue FromAsn1Object(WritableContent c)
    {
        if (c == null)
        {
            throw new ArgumentNullException("obj cannot be null");
        }
        // The checks run in order: an existing instance is returned unchanged, then the UTC form
        // is tried, then ArgsContext. If neither conversion gives a value the result is null, and
        // only null input throws.
        DateTimeValue existing = c as DateTimeValue;
        if (existing != null)
        {
            return existing;
        }
        Asn1UtcTime utcTime = Asn1UtcTime.FromAny(c);
        if (utcTime != null)
        {
            return new DateTimeValue(utcTime);
        }
        ArgsContext context = ArgsContext.FromHolder(c);
        if (context != null)
        {
            return new DateTimeValue(context);
        }
        return null;
    }

    public DateTime GetDateTime()
    {
        try
        {
            if (value is Asn1UtcTime utcTime)
            {
                return utcTime.GetDateTimeInWindow(2049);
            }
            return ((ArgsContext)value).GetMoment();
        }
        catch (FormatException ex)
        {
            // A FormatException from either form is rethrown as InvalidOperationException carrying
            // its message; other exceptions pass through unchanged.
            throw new InvalidOperationException("Conversion of a Time/DateTime to a DateTime has failed: " + ex.Message);
        }
    }

    public DateTime ToDateTime()
    {
        return GetDateTime();
    }

    public override BinaryObject Open()
    {
        return value;
    }

    public override string ToString()
    {
        // The format is year-month-day, a T, the time to the second, then K for the offset. A
        // value of neither type throws.
        if (value is Asn1UtcTime utcTime)
        {
            DateTime dateTime = utcTime.GetDateTimeInWindow(2049);
            return dateTime.ToString("yyyy-MM-dd'T'HH:mm:ssK", DateTimeFormatInfo.InvariantInfo);
        }
        if (value is ArgsContext context)
        {
            DateTime dateTime2 = context.GetMoment();
            // This branch writes the date and the time of day, as the branch above does.
            return dateTime2.ToString("yyyy-MM-dd'T'HH:mm:ssK", DateTimeFormatInfo.InvariantInfo);
        }
        throw new InvalidOperationException();
    }
}
