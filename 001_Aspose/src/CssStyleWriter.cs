/*
 * Turns a font with a color, or a pen, into a block of style properties, and gives each distinct
 * block a class name so that equal blocks share one name. Names are handed out in order as the
 * prefix followed by a running index, and the same text always maps back to the name it first
 * received. After all rules are registered, BuildClassTable writes every block once, in the order
 * first seen, each under its class name.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Web;
using Aspose.Cells.Charts;

internal sealed class CssStyleWriter
{
    private string namePrefix;
    private string newLine;
    private SvgFormatter formatter;
    /// <summary>
    /// styles keeps rule texts in creation order, and a text's index there is the number in its
    /// class name; classNames maps each text to that name.
    /// </summary>
    private ArrayList styles = new ArrayList();
    private Hashtable classNames = new Hashtable();

    internal CssStyleWriter(string prefix, string lineBreak, SvgFormatter svgFormatter)
    {
        namePrefix = prefix;
        newLine = lineBreak;
        formatter = svgFormatter;
    }

    /// <summary>
    /// Adds the family name, size and color, then one property each for bold, italic and strikeout
    /// when set, and returns the class name for the resulting text.
    /// </summary>
    internal string FormatLineRule(MeasuredFont font, Color color)
    {
        StringBuilder builder = new StringBuilder();
        AppendProperty(StringTable.GetString(-301256206), ColorConverter.Convert(font.GetFamilyName()), builder);
        AppendLength(StringTable.GetString(-301256632), font.GetSize(), builder);
        AppendColor(StringTable.GetString(-301252996), color, builder);
        if (font.IsBold())
        {
            AppendProperty(StringTable.GetString(-301256168), StringTable.GetString(-301265937), builder);
        }
        if (font.IsItalic())
        {
            AppendProperty(StringTable.GetString(-301256134), StringTable.GetString(-301255798), builder);
        }
        if (font.IsStrikeout())
        {
            AppendProperty(StringTable.GetString(-301255865), StringTable.GetString(-301260006), builder);
        }
        builder.Append(newLine);
        return GetClassName(builder.ToString());
    }

    internal string FormatFillRule(StrokePen pen, bool skipCaps)
    {
        StringBuilder builder = new StringBuilder();
        Color color = pen.GetColor();
        AppendColor(StringTable.GetString(-301286145), pen.GetColor(), builder);
        // Opacity is written only for a color that is not fully opaque; for example, alpha 128
        // gives 128/255, about 0.502.
        if (color.A != 255)
        {
            AppendNumber(StringTable.GetString(-301286166), color.A / 255f, builder);
        }
        AppendLength(StringTable.GetString(-301286179), pen.GetWidth(), builder);
        // Solid pens get cap and join properties unless skipCaps is set; dashed pens always get
        // the dash cap and the dash array.
        if (pen.GetDashStyle() == DashStyle.Solid)
        {
            if (!skipCaps)
            {
                AppendProperty(StringTable.GetString(-301286206), ColorConverter.Convert(pen.GetLineCap()).ToLower(), builder);
                AppendProperty(StringTable.GetString(-301286347), formatter.FormatLineJoin(pen.GetLineJoin()).ToLower(), builder);
            }
        }
        else
        {
            AppendProperty(StringTable.GetString(-301286206), ColorConverter.Convert(pen.GetDashCap()).ToLower(), builder);
            float[] dashes = ColorConverter.Convert(pen);
            AppendProperty(StringTable.GetString(-301286369), formatter.FormatArray(dashes), builder);
        }

        builder.Append(newLine);
        return GetClassName(builder.ToString());
    }

    /// <summary>
    /// The whole rule text is the key, so rules with the same properties in a different order get
    /// different names. For a prefix P, the first new text gets P plus index 0 formatted by
    /// NumberFormatter.FormatInt, and the next distinct text gets index 1. A repeat of the first
    /// text returns its stored name.
    /// </summary>
    private string GetClassName(string style)
    {
        string name = (string)classNames[style];
        if (name != null)
        {
            return name;
        }
        int index = styles.Count;
        styles.Add(style);
        string className = namePrefix + NumberFormatter.FormatInt(index);
        classNames[style] = className;
        return className;
    }

    /// <summary>
    /// Each property starts with the line break and ends with a semicolon, so every rule text
    /// begins with a line break.
    /// </summary>
    private void AppendProperty(string name, string value, StringBuilder builder)
    {
        builder.Append(newLine);
        builder.Append(name);
        builder.Append(':');
        builder.Append(value);
        builder.Append(';');
    }

    private void AppendNumber(string name, float value, StringBuilder builder)
    {
        AppendProperty(name, formatter.FormatNumber(value), builder);
    }

    private void AppendLength(string name, float value, StringBuilder builder)
    {
        AppendProperty(name, formatter.FormatNumber(value) + StringTable.GetString(-301252980), builder);
    }

    private void AppendColor(string name, Color value, StringBuilder builder)
    {
        AppendProperty(name, ColorConverter.Convert(value), builder);
    }

    /// <summary>
    /// Returns an empty string when no rule was registered.
    /// </summary>
    internal string BuildClassTable()
    {
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < styles.Count; i++)
        {
            builder.Append(newLine);
            string style = (string)styles[i];
            builder.Append(StringTable.GetString(-301356944) + (string)classNames[style]);
            builder.Append(newLine);
            builder.Append(StringTable.GetString(-301353930) + style + StringTable.GetString(-301353898));
            builder.Append(newLine);
        }
        return builder.ToString();
    }
}
