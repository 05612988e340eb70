using System;
using System.Text;

/// <summary>
/// Formats a numeric string with a digit count, grouping, separator and a style for negative
/// values.
/// </summary>
internal sealed class NumberFormatter3 : NumberFormatterBase2
{
    /// <summary>
    /// Formats a number given as a string.
    /// </summary>
    /// <param name="leadingDigits">
    /// The digit count placed in the format specifier.
    /// </param>
    /// <param name="intermediateDigits">
    /// The grouping size passed to the formatter.
    /// </param>
    /// <param name="sign">
    /// The sign for negative values.
    ///
    /// <list type="table">
    /// <item>
    /// <term>0</term>
    /// <description>Minus printed before the number.</description>
    /// </item>
    /// <item>
    /// <term>2</term>
    /// <description>Number surrounded by parentheses.</description>
    /// </item>
    /// <item>
    /// <term>3</term>
    /// <description>Number surrounded by parentheses.</description>
    /// </item>
    /// </list>
    /// </param>
    /// <param name="separator">
    /// The separator.
    /// </param>
    /// <param name="trimLeadingZero">
    /// Passed on when applying the separator.
    /// </param>
    /// <param name="value">
    /// The value to format.
    /// </param>
    /// <returns>
    /// A <see cref="string"/> containing the formatted value.
    /// </returns>
    internal string FormatNumber(
int leadingDigits,
int intermediateDigits,
int sign,
string separator,
bool trimLeadingZero,
string value)
    {
        // Null and empty input give an empty string rather than an exception from the conversion.
        if (value == null || value.Length == 0)
        {
            return string.Empty;
        }

        // normalise decimal separator to period
        value = value.Replace(',', '.');

        // Any comma has already been turned into a period, so a value such as "1234,5" parses as
        // 1234.5 under the invariant culture; input holding both a comma and a period cannot be
        // parsed.
        double doubleValue = Convert.ToDouble(value, System.Globalization.NumberFormatInfo.InvariantInfo);

        // determine whether the value is negative before we start talking to it.
        bool isValueNegative = doubleValue < 0;

        // The sign is taken from the parsed value before formatting, so the text below can be
        // worked on without it and the chosen style added at the end.
        StringBuilder resultHolder;

        string format = StringDecoder2.GetString(1581207074) + leadingDigits + StringDecoder2.GetString(1580711058);

        var formattedResult = string.Format(System.Globalization.NumberFormatInfo.InvariantInfo, format, doubleValue);

        if (isValueNegative && formattedResult.StartsWith("-", StringComparison.Ordinal))
        {
            // drop the leading minus sign
            resultHolder = new StringBuilder(formattedResult, 1, formattedResult.Length - 1,
                          /* reserve capacity for the separator and the sign */
                          formattedResult.Length
                              + separator.Length
                              + 2
                              + (formattedResult.Length - leadingDigits) / 3);
        }
        else
        {
            resultHolder = new StringBuilder(formattedResult);
        }

        // Grouping runs before the separator and the sign are added, so it only ever sees digits.
        this.FormatNumber(resultHolder, intermediateDigits);

        // apply separator
        if (separator != string.Empty)
        {
            AppendOrPrefix(resultHolder, separator, trimLeadingZero);
        }

        // apply sign if below zero.
        if (isValueNegative)
        {
            // Any other sign value adds no sign, so the negative number is returned without a
            // minus.
            switch (sign)
            {
                case 0:
                    InsertMinusSign(resultHolder);
                    break;
                case 2:
                    EncloseInParentheses(resultHolder);
                    break;
                case 3:
                    // Style 3 currently gives the same parentheses as style 2.
                    EncloseNegative(resultHolder);
                    break;
            }
        }

        return resultHolder.ToString();
    }

    /// <summary>
    /// Put a minus sign at the start of the string
    /// </summary>
    /// <param name="buffer">StringBuilder containing the string to which the sign will be applied</param>
    private void InsertMinusSign(StringBuilder buffer)
    {
        buffer.Insert(0, '-');
    }

    /// <summary>
    /// Put brackets around the string
    /// </summary>
    /// <param name="buffer">StringBuilder containing the string to which the sign will be applied</param>
    private void EncloseInParentheses(StringBuilder buffer)
    {
        buffer.Insert(0, '(');
        buffer.Append(')');
    }

    /// <summary>
    /// Put brackets around the string
    /// </summary>
    /// <param name="buffer">StringBuilder containing the string to which the sign will be applied</param>
    private void EncloseNegative(StringBuilder buffer)
    {
        buffer.Insert(0, '(');
        buffer.Append(')');
    }
}
