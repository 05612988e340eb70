/*
 * Turns a numeric string into percentage text by parsing it with invariant rules, multiplying by
 * 100, rounding and formatting to the requested decimals. It then hands the text to inherited
 * helpers that insert thousands separators and append a symbol depending on the flag.
 */
using System;
using System.Text;
using System.Globalization;

internal sealed class PercentageFormatter : FormatterBase2
{
    internal string FormatPercentage(int decimalPlaces, int thousandSeparatorSymbol, bool isCurrencyAdded, string priceString)
    {
        if (priceString == null || priceString.Length == 0)
            return string.Empty;
        priceString = priceString.Replace(',', '.');
        double value = Convert.ToDouble(priceString, CultureInfo.InvariantCulture.NumberFormat);
        value *= 100.0;
        string format = ResourceStrings.GetString(1336374945) + decimalPlaces.ToString() + ResourceStrings.GetString(1336914697);
        // Rounding happens before formatting: with decimalPlaces 1, the value 12.345 becomes 12.3.
        StringBuilder builder = new StringBuilder(string.Format(CultureInfo.InvariantCulture.NumberFormat, format, Math.Round(value, decimalPlaces)));
        ApplyThousandsSeparator(builder, thousandSeparatorSymbol);
        AppendSymbol(builder, ResourceStrings.GetString(1336914598), isCurrencyAdded);
        return builder.ToString();
    }
}
