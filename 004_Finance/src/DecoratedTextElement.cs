/*
 * Abstract date-format element that renders as an optional prefix, then a body supplied by the
 * subclass through AppendBody, then an optional suffix. ConvertDateTime uses this rendering only
 * when the base conversion leaves the category at None.
 */
using System;
using System.Text;

internal abstract class DecoratedTextElement : DateFormatBase
{
    private string prefix;
    private string suffix;

    internal DecoratedTextElement(ColorParser parser, string prefix, string suffix) : base(parser, string.Empty)
    {
        this.prefix = prefix;
        this.suffix = suffix;
    }

    internal override FormatResult ConvertDateTime(SectionMarkerSettings settings, DateTime date, double value, bool useDateBase)
    {
        // The base always receives false for useDateBase. When the base already assigns a
        // category, that result is returned and the prefix, body and suffix are not rendered.
        FormatResult result = base.ConvertDateTime(settings, date, value, false);
        if (result.myp() != CellFormatCategory.None)
        {
            return result;
        }
        StringBuilder builder = new StringBuilder();
        this.AppendTo(settings, date, value, builder);
        result.bxl(CellFormatCategory.DateTime, builder.ToString());
        return result;
    }

    /// <summary>
    /// Character input is ignored; all output comes from the prefix, AppendBody and the suffix.
    /// </summary>
    protected override void ProcessChars(char[] chars, int start, int length)
    {
    }

    internal string Prefix()
    {
        return this.prefix;
    }

    internal void SetPrefix(string value)
    {
        this.prefix = value;
    }

    internal string Suffix()
    {
        return this.suffix;
    }

    internal void SetSuffix(string value)
    {
        this.suffix = value;
    }

    protected abstract void AppendBody(SectionMarkerSettings settings, DateTime date, double value, StringBuilder builder);

    public void AppendTo(SectionMarkerSettings settings, DateTime date, double value, StringBuilder builder)
    {
        // A null prefix or suffix is skipped, so either one can be left unset.
        if (this.prefix != null)
        {
            builder.Append(this.prefix);
        }
        this.AppendBody(settings, date, value, builder);
        if (this.suffix != null)
        {
            builder.Append(this.suffix);
        }
    }

    public override void Release(FormatSettings settings)
    {
    }
}
