using Aspose.Font;
using Aspose.Font.Exceptions;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

/// <summary>
/// Provides method to work with Exceptions.
/// </summary>
internal static class FontErrors
{
    /// <summary>
    /// Creates FontConversionException with a specified error message by parameter.
    /// </summary>
    /// <param name="message">Message for exception.</param>
    /// <returns>FontConversionException has been created with a specified error message.</returns>
    public static FontConversionException CreateException(MessageFormatter message)
    {
        return new FontConversionException(message.erv());
    }

    /// <summary>
    /// Creates FontConversionException with a specified error message by parameter.
    /// </summary>
    /// <param name="message">Message for exception.</param>
    /// <param name="args">The parameters .</param>
    /// <returns>FontConversionException has been created with a specified error message.</returns>
    public static FontConversionException CreateException(MessageFormatter message, object[] args)
    {
        // args are inserted into the message text with string.Format, so braces in the message
        // must match the number of arguments or formatting itself throws.
        return new FontConversionException(string.Format(message.erv(), args));
    }

    /// <summary>
    /// Throws FontConversionException with a specified message.
    /// </summary>
    /// <param name="message">Message for exception.</param>
    public static void ThrowException(MessageFormatter message)
    {
        throw new FontConversionException(message.erv());
    }

    /// <summary>
    /// Throws FontConversionException with a specified message.
    /// </summary>
    /// <param name="message">Message for exception.</param>
    /// <param name="args">The parameters.</param>
    public static void ThrowException(MessageFormatter message, object[] args)
    {
        throw new FontConversionException(string.Format(message.erv(), args));
    }

    /// <summary>
    /// Throws FontConversionException
    /// with a specified error message and a reference to the inner exception that is the cause of this exception.
    /// </summary>
    /// <param name="message">Message for exception.</param>
    /// <param name="ex">The <see cref="System.Exception"/> instance that is the cause of the current exception. 
    /// If the <value name="ex"/> parameter is not null, the current exception is raised in a catch block that handles the inner exception.</param>
    public static void ThrowException(MessageFormatter message, System.Exception ex)
    {
        // The inner exception is passed on as the cause so the original stack trace is kept.
        throw new FontConversionException(message.erv(), ex);
    }

    /// <summary>
    /// Throws FontConversionException
    /// with a specified error message and a reference to the inner exception that is the cause of this exception.
    /// </summary>
    /// <param name="message">Message for exception.</param>
    /// <param name="ex">The <see cref="System.Exception"/> instance that is the cause of the current exception. 
    /// If the <value name="ex"/> parameter is not null, the current exception is raised in a catch block that handles the inner exception.</param>
    /// <param name="args">The arguments for message.</param>
    public static void ThrowException(MessageFormatter message, System.Exception ex, object[] args)
    {
        throw new FontConversionException(string.Format(message.erv(), args), ex);
    }

    /// <summary>
    /// Gets the string representation of the Font_Bounding_Box Type 1 Token.
    /// </summary>
    /// <param name="bbox">Font Bounding Box value.</param>
    /// <returns>Font_Bounding_Box value.</returns>
    public static string FormatBBox(FontBBox bbox)
    {
        string fontBBoxFormat = StringDecoder.GetString(1905217831);
        string[] stringDoubles = new[] { FormatBBoxValue(bbox.XMin), FormatBBoxValue(bbox.YMin), FormatBBoxValue(bbox.XMax), FormatBBoxValue(bbox.YMax) };

        return string.Format(fontBBoxFormat, stringDoubles);
    }

    /// <summary>
    /// Creates FontBBox instance from string FontBBoxi.e /FontBBox {-168 -218 1000 898}).
    /// </summary>
    /// <param name="fontBBox">Fot bounding bow</param>
    /// <param name="info">Short access method info</param>
    /// <returns>The new FontBBox instance.</returns>
    public static FontBBox ParseBBox(string fontBBox, string info)
    {
        // Exactly four numeric matches are required. Any other count or any unparseable match
        // throws through ThrowBBoxError, so the values are never used half-parsed.
        var numbers = Regex.Matches(fontBBox, StringDecoder.GetString(1905217849));

        if (numbers.Count != 4)
        {
            ThrowBBoxError(info);
        }

        double val1, val2, val3, val4;

        // TryParse here uses the invariant culture. TrimEnd removes trailing whitespace the pattern
        // may capture.
        if (!double.TryParse(numbers[0].Value.TrimEnd(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val1))
        {
            ThrowBBoxError(info);
        }


        if (!double.TryParse(numbers[1].Value.TrimEnd(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val2))
        {
            ThrowBBoxError(info);
        }


        if (!double.TryParse(numbers[2].Value.TrimEnd(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val3))
        {
            ThrowBBoxError(info);
        }


        if (!double.TryParse(numbers[3].Value.TrimEnd(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val4))
        {
            ThrowBBoxError(info);
        }

        return new FontBBox(val1, val2, val3, val4);
    }

    /// <summary>
    /// Return string that represents FontBBox value.
    /// </summary>
    /// <param name="value">FontBBuox value.</param>
    /// <returns>String that represents FontBBox value.</returns>
    private static string FormatBBoxValue(double value)
    {
        // The cast truncates toward zero, so the integer format is chosen only when truncation
        // changes the value by no more than the approximate-equality tolerance. For example, 898.0
        // prints as 898, while 12.5 uses the fractional format.
        int intValue = (int)value;

        return ComparisonHelpers.IsApproximatelyEqual(value, intValue) ? intValue.ToString(StringDecoder.GetString(1905225261)) : value.ToString(StringDecoder.GetString(1905224965));
    }

    /// <summary>
    /// Throws FontConversionException
    /// </summary>
    /// <param name="info">FontBBox string</param>
    private static void ThrowBBoxError(string info)
    {
        // A null info becomes empty so the message format always gets an argument. This method
        // always throws and never returns.
        if (info == null) info = string.Empty;
        ThrowException(ErrorCodes2.ErrorCode2502, new object[] { info });
    }
}
