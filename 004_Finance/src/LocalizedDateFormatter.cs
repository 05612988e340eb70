/*
 * Formats date-time values with a culture and a pattern that the constructor picks from the index
 * of the source. Output from the base class takes precedence over this formatting. Release
 * refreshes the culture and pattern for the two host-dependent indexes.
 */
using System;
using System.Globalization;
using System.Text;

internal sealed class LocalizedDateFormatter : DateFormatBase {
    private System.Globalization.CultureInfo culture;
    private string pattern;
    /// <summary>
    /// Index -3072 and -2048 take the host culture's long time and long date patterns. Index 0 uses
    /// the invariant culture. Any other index is passed to LcidConverter, and both of these last
    /// two cases build the pattern from format.
    /// </summary>
    internal LocalizedDateFormatter(ColorParser parser, string format, bool usePatternSyntax) : base(parser, format) {
        short index = source.GetIndex();
        if (index == -3072) {
            culture = source.GetHost().GetCulture();
            pattern = culture.DateTimeFormat.LongTimePattern;
        } else if (index == -2048) {
            culture = source.GetHost().GetCulture();
            pattern = culture.DateTimeFormat.LongDatePattern;
        } else if (index == 0) {
            culture = System.Globalization.CultureInfo.InvariantCulture;
            pattern = BuildPattern(format, usePatternSyntax);
        } else {
            culture = LcidConverter.GetCulture(source.GetIndex());
            pattern = BuildPattern(format, usePatternSyntax);
        }
    }
    protected override void ProcessChars(char[] chars, int start, int end) {
    }
    /// <summary>
    /// Either hands the whole array to ProcessPattern, or calls ReadToken repeatedly. ReadToken
    /// must return a position past the one it was given, or the loop never ends.
    /// </summary>
    private string BuildPattern(string format, bool usePatternSyntax) {
        char[] chars = format.ToCharArray();
        System.Text.StringBuilder builder = new System.Text.StringBuilder(chars.Length);
        if (usePatternSyntax) {
            ProcessPattern(chars, 0, chars.Length, builder);
        } else {
            int position = 0;
            while (position < chars.Length) {
                position = ReadToken(chars, position, chars.Length, builder);
            }
        }
        return builder.ToString();
    }
    internal override FormatResult ConvertDateTime(SectionMarkerSettings settings, System.DateTime value, double number, bool round) {
        // Adds half a second first, so a pattern showing whole seconds shows the nearest second.
        if (round) {
            value = value.AddMilliseconds(500d);
        }
        FormatResult result = base.ConvertDateTime(settings, value, number, round);
        // Any category other than None means the base class already produced the output.
        if (result.myp() != CellFormatCategory.None) {
            return result;
        }
        result.bxl(CellFormatCategory.DateTime, value.ToString(pattern, culture));
        return result;
    }
    /// <summary>
    /// Refreshes from settings only for the two host-dependent indexes. Formatters with an explicit
    /// culture keep theirs.
    /// </summary>
    public override void Release(FormatSettings settings) {
        short index = source.GetIndex();
        if (index != -3072) {
            if (index != -2048) {
                return;
            }
            culture = settings.GetCulture();
            pattern = culture.DateTimeFormat.LongDatePattern;
            return;
        }
        culture = settings.GetCulture();
        pattern = culture.DateTimeFormat.LongTimePattern;
    }
}
