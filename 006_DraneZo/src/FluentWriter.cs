using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

/// <summary>
/// Fluent text builder over a string builder.
/// </summary>
internal sealed class FluentWriter
{
    /// <summary>
    /// The caller's builder is appended to directly, so GetText also returns any text it held
    /// before this writer was created.
    /// </summary>
    private StringBuilder builder;
    /// <summary>
    /// Names of open elements, newest on top; CloseElement pops from it, and closing with nothing
    /// open throws InvalidOperationException from Stack.Pop.
    /// </summary>
    private Stack<string> paths;

    public FluentWriter(StringBuilder builder)
    {
        this.builder = builder;
        this.paths = new Stack<string>();
    }

    /// <summary>
    /// Static and fixed culture shared by all writers, so numbers come out the same whatever the
    /// current thread culture is.
    /// </summary>
    private static CultureInfo format = new CultureInfo(StringTable5.Lookup(-844749351));

    /// <summary>
    /// Appends string.
    /// </summary>
    public FluentWriter Write(string text)
    {
        this.builder.Append(text);

        return this;
    }

    /// <summary>
    /// Appends string.
    /// </summary>
    public FluentWriter WriteFormat(string text, params object[] parameters)
    {
        // Placeholders are filled using the fixed culture, so numeric arguments ignore the thread
        // culture.
        this.builder.AppendFormat(FluentWriter.format, text, parameters);

        return this;
    }

    /// <summary>
    /// Appends single floating point value.
    /// </summary>
    public FluentWriter WriteNumber(float value)
    {
        this.builder.Append(value.ToString(FluentWriter.format));
        return this;
    }

    /// <summary>
    /// Appends name with proper formatting.
    /// </summary>
    public FluentWriter WriteEscaped(string name)
    {
        this.Write(EncodeName(name));
        return this;
    }

    private static string EncodeName(string text)
    {
        // The replacements run in sequence, so a later one also rewrites any text an earlier one
        // inserted; reordering them changes the output.
        text = text.Replace(StringTable5.Lookup(-844755696), StringTable5.Lookup(-844711639))
            .Replace(StringTable5.Lookup(-844756039), StringTable5.Lookup(-844711619))
            .Replace(StringTable5.Lookup(-844756039), StringTable5.Lookup(-844711486))
            .Replace(StringTable5.Lookup(-844745277), StringTable5.Lookup(-844684822))
            .Replace(StringTable5.Lookup(-844757569), StringTable5.Lookup(-844684803));

        // Handle case when string starts with space character
        if (text.Length > 0 && text[0] == ' ')
        {
            // Only the first character is swapped out; the copy restarts at index 1, so a second
            // leading space is kept as is. Empty text never reaches here because of the length
            // check.
            StringBuilder builder = new StringBuilder(StringTable5.Lookup(-844725362));
            CollectionExtensions3.AppendFrom(builder, text, 1);
            text = builder.ToString();
        }

        return text;
    }

    /// <summary>
    /// Appends space symbol.
    /// </summary>
    public FluentWriter WriteSpace()
    {
        this.Write(StringTable5.Lookup(-844753847));
        return this;
    }

    /// <summary>
    /// Appends the given number of indentation symbols.
    /// </summary>
    public FluentWriter WriteSpaces(int level)
    {
        for (int i = 0; i < level; ++i)
            this.Write(StringTable5.Lookup(-844753803));
        return this;
    }

    /// <summary>
    /// Appends separator symbol.
    /// </summary>
    public FluentWriter NewLine()
    {
        this.Write(StringTable5.Lookup(-844756260));
        return this;
    }

    /// <summary>
    /// Appends separator symbol unless the condition is set and the last symbol is whitespace already.
    /// </summary>
    public FluentWriter LineBreak(bool condition)
    {
        // With condition false a separator is always written. With true it is skipped when the
        // output already ends in whitespace, so back-to-back entries don't get doubled breaks.
        // Empty output counts as not whitespace.
        if (!condition || !this.IsLastSymbolWhitespace())
            this.NewLine();

        return this;
    }

    /// <summary>
    /// Check if last symbol is whitespace.
    /// </summary>
    private bool IsLastSymbolWhitespace()
    {
        if (this.builder.Length == 0)
            return false;

        return char.IsWhiteSpace(this.builder[this.builder.Length - 1]);
    }

    /// <summary>
    /// Get string that has been built.
    /// </summary>
    public string GetText()
    {
        return this.builder.ToString();
    }

    /// <summary>
    /// Appends named entry.
    /// </summary>
    public FluentWriter WriteNamedFloat(string key, float value)
    {
        // Each named entry starts on its own line unless the previous output already ended in
        // whitespace.
        this.LineBreak(true);
        this.Write(string.Format(StringTable5.Lookup(-843663036), key, value));
        return this;
    }

    /// <summary>
    /// Appends named entry.
    /// </summary>
    public FluentWriter WriteNamedString(string key, string value)
    {
        this.LineBreak(true);
        this.Write(string.Format(StringTable5.Lookup(-843663036), key, value));
        return this;
    }

    /// <summary>
    /// Append matrix values.
    /// </summary>
    public FluentWriter WriteTransform(TransformMatrix2 m)
    {
        var f = FluentWriter.format;
        this.LineBreak(true);
        // The six matrix components are written in A to F order, each using the fixed culture.
        this.Write(string.Format(StringTable5.Lookup(-843663020), m.GetA().ToString(f), m.GetB().ToString(f), m.GetC().ToString(f), m.GetD().ToString(f), m.GetE().ToString(f), m.GetF().ToString(f)));
        return this;
    }

    /// <summary>
    /// Append color components.
    /// </summary>
    public FluentWriter WriteColor(ColorValue6 color)
    {
        var f = FluentWriter.format;
        // Channels are written red, green, blue, alpha, each passed through FormatIntWithPatternK
        // first.
        this.Write(string.Format(
            StringTable5.Lookup(-843663102),
            Conversions.FormatIntWithPatternK(color.GetRed()).ToString(f),
            Conversions.FormatIntWithPatternK(color.GetGreen()).ToString(f),
            Conversions.FormatIntWithPatternK(color.GetBlue()).ToString(f),
            Conversions.FormatIntWithPatternK(color.GetAlpha()).ToString(f)));
        return this;
    }

    /// <summary>
    /// Closes an empty tag.
    /// </summary>
    public FluentWriter EndEmptyTag()
    {
        this.Write(StringTable5.Lookup(-844753855));
        return this;
    }

    /// <summary>
    /// Closes the current element.
    /// </summary>
    public FluentWriter CloseCurrent()
    {
        this.CloseElement();
        return this;
    }

    /// <summary>
    /// Opens an element.
    /// </summary>
    internal void OpenElement(string path)
    {
        this.paths.Push(path);
        // The name is pushed before writing so the matching CloseElement can write the same name.
        this.Write(StringTable5.Lookup(-844756039) + path);
    }

    /// <summary>
    /// Closes the last opened element.
    /// </summary>
    internal void CloseElement()
    {
        // Elements must be closed in reverse order of opening, since the close tag always uses the
        // most recently opened name.
        string path = this.paths.Pop();
        this.Write(StringTable5.Lookup(-844701949) + path + StringTable5.Lookup(-844753855));
    }

    /// <summary>
    /// Opens a block element.
    /// </summary>
    public FluentWriter OpenBlock()
    {
        this.OpenElement(StringTable5.Lookup(-844755262));
        return this;
    }

    /// <summary>
    /// Opens an inline element.
    /// </summary>
    public FluentWriter OpenInline()
    {
        this.OpenElement(StringTable5.Lookup(-844711529));
        return this;
    }

    public FormatExporter Export()
    {
        return new FormatExporter(this).Build();
    }

    /// <summary>
    /// Appends move to point.
    /// </summary>
    public FluentWriter WriteMoveTo(PointF point)
    {
        var f = FluentWriter.format;
        this.Write(string.Format(StringTable5.Lookup(-844784706), point.X.ToString(f), point.Y.ToString(f)));
        return this;
    }

    /// <summary>
    /// Appends line to point.
    /// </summary>
    public FluentWriter WriteLineTo(PointF point)
    {
        var f = FluentWriter.format;
        this.Write(string.Format(StringTable5.Lookup(-844782513), point.X.ToString(f), point.Y.ToString(f)));
        return this;
    }

    /// <summary>
    /// Appends curve, starting with a move to the first point unless continued.
    /// </summary>
    public FluentWriter WriteCurve(PointF start, PointF control1, PointF control2, PointF end, bool continued)
    {
        // A continued curve carries on from the current point, and start is not written at all.
        if (!continued)
            this.WriteMoveTo(start);

        var f = FluentWriter.format;
        this.Write(string.Format(
            StringTable5.Lookup(-843663074),
            control1.X.ToString(f),
            control1.Y.ToString(f),
            control2.X.ToString(f),
            control2.Y.ToString(f),
            end.X.ToString(f),
            end.Y.ToString(f)));
        return this;
    }

    public static string NormalizeTag(string tag)
    {
        // Null passes through unchanged; only four exact tags are mapped and any other value is
        // returned as is.
        if (tag == null)
            return tag;

        if (tag == StringTable5.Lookup(-843663042))
            return StringTable5.Lookup(-844914857);
        if (tag == StringTable5.Lookup(-843662899))
            return StringTable5.Lookup(-844914843);
        if (tag == StringTable5.Lookup(-843662883))
            return StringTable5.Lookup(-844914828);
        if (tag == StringTable5.Lookup(-843662867))
            return StringTable5.Lookup(-844914941);

        return tag;
    }

    public static string Capitalize(string text)
    {
        // The four mapped names get fixed spellings. Any other text must be non-null and
        // non-empty, because text[0] is read.
        if (text != null)
        {
            if (text == StringTable5.Lookup(-844914857))
                return StringTable5.Lookup(-844159986);
            if (text == StringTable5.Lookup(-844914843))
                return StringTable5.Lookup(-843662851);
            if (text == StringTable5.Lookup(-844914828))
                return StringTable5.Lookup(-844159940);
            if (text == StringTable5.Lookup(-844914941))
                return StringTable5.Lookup(-844159796);
        }

        // char.ToUpper uses the current culture, so the result can differ between cultures.
        char first = char.ToUpper(text[0]);
        return first + text.Substring(1);
    }

    public override string ToString()
    {
        return this.GetText();
    }
}
