/*
 * Formats numbers by converting a format string once, rendering values with the culture-aware
 * double.ToString, then swapping the culture's separator characters for the configured ones. The
 * constructor builds the format string through TryFormat and then loads the culture and
 * separators. TryApplySettings reloads them later. ScaleValue(double) turns subnormal values into
 * zero and rounds the rest, while the three-argument overload produces the text and wraps it in a
 * ConvertedValue.
 */
using System;
using System.Text;
using System.Globalization;

internal sealed class CultureNumberFormatter : NumberFormatBase
{
    private System.Globalization.CultureInfo culture;
    private string formatString;
    /// <summary>
    /// The culture fields hold the characters that ToString emits, and the other two fields hold
    /// the characters to output. Both pairs start as '.' and ','.
    /// </summary>
    private char cultureDecimalSeparator = '.';
    private char cultureGroupSeparator = ',';
    private char decimalSeparator = '.';
    private char groupSeparator = ',';

    internal CultureNumberFormatter(FormatContext2 set, string format)
        : base(set)
    {
        if (format == null)
        {
            format = set.alkq();
        }
        char[] cArray = format.ToCharArray();
        StringBuilder stringBuilder = new StringBuilder(cArray.Length);
        // If TryFormat fails, the original format string goes to ToString unchanged.
        if (this.TryFormat(cArray, 0, cArray.Length, stringBuilder))
        {
            this.formatString = stringBuilder.ToString();
        }
        else
        {
            this.formatString = format;
        }
        ApplySettings(FormatInfo.alkr());
    }

    protected override double ScaleValue(double value)
    {
        if (DoubleFormatter.IsSubnormal(value))
        {
            return 0.0;
        }
        return DecimalRounder.buea(value, this.formatState.biii(), true);
    }

    internal override ConvertedValue ScaleValue(FormatContext context, double val, FormatFlags flags)
    {
        string asText = val.ToString(this.formatString, this.culture);

        int index;
        // When biik() is above -1, the result must carry a decimal separator, so "12" becomes
        // "12." when '.' is configured.
        if (this.formatState.biik() > -1)
        {
            // The index stays valid after the group replacement below, because Replace swaps one
            // char for one char and keeps the length.
            index = asText.IndexOf(this.cultureDecimalSeparator);
            if (this.cultureGroupSeparator != this.groupSeparator)
            {
                asText = asText.Replace(this.cultureGroupSeparator, this.groupSeparator);
            }
            if (index < 0)
            {
                // add decimal symbol if there is none in the result string
                asText += this.decimalSeparator.ToString();
            }
            else if (this.cultureDecimalSeparator != this.decimalSeparator)
            {
                // Only the separator at the found index is replaced.
                asText = asText.Substring(0, index) + this.decimalSeparator.ToString() + asText.Substring(index + 1);
            }
        }
        else
        {
            if (this.cultureGroupSeparator != this.groupSeparator)
            {
                asText = asText.Replace(this.cultureGroupSeparator, this.groupSeparator);
            }
        }

        TextTransform transform = FormatInfo.alla();
        if (transform != null)
        {
            asText = transform.ldl(asText);
        }

        return ConvertedValue.brti(flags, FormatInfo.alku(), asText);
    }

    private void ApplySettings(ChartFormat currentCulture)
    {
        this.culture = currentCulture.xop();
        // Separators are loaded only when the state calls for them, so otherwise the fields keep
        // their defaults or earlier values.
        if (formatState.biik() > -1)
        {
            this.decimalSeparator = currentCulture.xoy().GetDecimalSeparator();
            if (currentCulture.xoy().GetDecimalSeparatorOverridden())
            {
                // An overridden separator differs from what the culture emits, so the culture's
                // own character is read to know what to replace. Without an override both match
                // and no swap happens.
                this.cultureDecimalSeparator = FormatSettings.GetDecimalSeparatorChar(this.culture);
            }
            else
            {
                this.cultureDecimalSeparator = this.decimalSeparator;
            }
        }
        if (formatState.biin())
        {
            this.groupSeparator = currentCulture.xoy().GetGroupSeparator();
            if (currentCulture.xoy().GetGroupSeparatorOverridden())
            {
                this.cultureGroupSeparator = FormatSettings.GetGroupSeparatorChar(this.culture);
            }
            else
            {
                this.cultureGroupSeparator = this.groupSeparator;
            }
        }
    }

    public override bool TryApplySettings(ChartFormat currentCulture)
    {
        ApplySettings(currentCulture);
        // Always reports success.
        return true;
    }

}
