/*
 * Static helpers for turning package data into drawing inputs. FindEntry matches archive entry
 * names ignoring case, and FindEntryWithFallback retries with a path built from the directories of
 * base paths. LoadFont uses that lookup to load an embedded font and falls back to a named font on
 * any failure. ResolveFontKey picks the first available header from a chain of sources. The number
 * parsers split space-separated text, and the transform helpers apply an affine matrix to the
 * results.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using DraneZo.Text;

internal sealed class PdfHelpers
{
    public static PackageEntry FindEntryWithFallback(ArchiveWriter2 archive, string path, string[] basePaths)
    {
        // Leading slashes are removed so "/fonts/a.ttf" can match an entry stored as
        // "fonts/a.ttf".
        string trimmed = path.TrimStart('/');
        PackageEntry entry = FindEntry(archive, trimmed);
        if (entry != null)
        {
            return entry;
        }

        // With no base paths there is no fallback path to build, so a failed direct lookup ends
        // with null.
        if (basePaths.Length == 0)
        {
            return null;
        }

        var builder = new StringBuilder();
        // Each base path adds its directory and a slash, so base "docs/page.xml" and path
        // "/img/x.png" give "docs/img/x.png"; several base paths are chained in order.
        foreach (string basePath in basePaths)
        {
            builder.Append(Path.GetDirectoryName(basePath));
            builder.Append('/');
        }
        // The trimmed path is appended, so a leading slash does not double the separator.
        builder.Append(trimmed);

        // Path.GetDirectoryName can return backslash separators, and entry names are compared with
        // forward slashes.
        string combined = builder.ToString().Replace('\\', '/');
        return FindEntry(archive, combined);
    }

    /// <summary>
    /// Linear scan that returns the first entry whose name matches ignoring case, or null if none
    /// does.
    /// </summary>
    private static PackageEntry FindEntry(ArchiveWriter2 archive, string name)
    {
        foreach (PackageEntry entry in archive.GetEntries())
        {
            if (entry.GetName().Equals(name, StringComparison.InvariantCultureIgnoreCase))
            {
                return entry;
            }
        }
        return null;
    }

    internal static double ConvertUnits(double value, double resolution)
    {
        // Scales by resolution over 25.4 held at single precision; value 25.4 at resolution 72
        // gives about 72.
        return value * resolution / 25.399999618530273;
    }

    /// <summary>
    /// Order of precedence: primary header, then secondary header, then the project identity
    /// header, then a default parsed from a fixed string. Either definition may be null.
    /// </summary>
    internal static Margins6 ResolveFontKey(Project project, ReportDefinition2 primary, ReportDefinition2 secondary)
    {
        if (primary != null && primary.GetHeader() != null)
        {
            return CreateFontKey(primary.GetHeader());
        }

        if (secondary != null && secondary.GetHeader() != null)
        {
            return CreateFontKey(secondary.GetHeader());
        }

        if (project.GetIdentity() != null && project.GetIdentity().GetHeader() != null)
        {
            return CreateFontKey(project.GetIdentity().GetHeader());
        }

        return Margins6.ParseEdges(StringDecoder2.GetString(1580949843));
    }

    /// <summary>
    /// Uses the first non-null of the three settings values; if all three are null, ParseEdges
    /// receives null.
    /// </summary>
    internal static Margins6 CreateFontKey(XmlSettings settings)
    {
        string value = settings.GetFirstValue();
        if (value == null)
        {
            value = settings.GetSecondValue();
        }
        if (value == null)
        {
            value = settings.GetThirdValue();
        }
        return Margins6.ParseEdges(value);
    }

    /// <summary>
    /// The read-only flag adds Bold and the hidden flag adds Italic, so both together give Bold |
    /// Italic.
    /// </summary>
    private static FontStyles GetFontStyles(ElementSettings4 settings)
    {
        FontStyles styles = FontStyles.Regular;
        if (settings.GetIsReadOnly())
        {
            styles |= FontStyles.Bold;
        }
        if (settings.GetIsHidden())
        {
            styles |= FontStyles.Italic;
        }
        return styles;
    }

    internal static Font LoadFont(ArchiveWriter2 archive, ElementDefinition element, ElementSettings4 settings, string fallbackFontName)
    {
        FontStyles styles = GetFontStyles(settings);
        try
        {
            // Without a caption the font is looked up by description and style instead of being
            // read from the archive.
            if (string.IsNullOrEmpty(settings.GetCaption()))
            {
                return FontRepository.FindFont(settings.GetDescription(), styles);
            }

            // The caption is an archive path, tried as given and then under the directories of the
            // element label and a fixed path.
            PackageEntry entry = FindEntryWithFallback(archive, settings.GetCaption(), new string[] { element.GetLabel(), StringDecoder2.GetString(1580949885) });
            // The entry is copied into memory and rewound, so the font still reads from the start
            // after the archive stream is disposed.
            var fontStream = new MemoryStream();
            using (ResourceStream source = entry.OpenStream())
            {
                source.CopyTo(fontStream);
                fontStream.Position = 0L;
            }

            Font font = FontRepository.OpenFont(fontStream, FontTypes.TTF);
            font.IsEmbedded = true;
            return font;
        }
        catch
        {
            // Any exception, including a missing entry or an unreadable font, falls back to the
            // named font without the computed styles.
            return FontRepository.FindFont(fallbackFontName);
        }
    }

    /// <summary>
    /// Fills exactly count slots from space-separated tokens and pads any unfilled slots with the
    /// last value written; count 5 and "1 2" give 1,2,2,2,2.
    /// </summary>
    private static double[] ParseRepeatedValues(string text, int count)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }

        double[] values = new double[count];
        string[] parts = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        int index = 0;
        for (int i = 0; i < parts.Length; i++)
        {
            string part = parts[i].Trim();
            if (part.Equals(StringDecoder2.GetString(1580707625), StringComparison.OrdinalIgnoreCase))
            {
                // The two tokens after the marker are the repeat count and the value, and the i +=
                // 2 below skips them; with count 5, marker, "3", "4", "1" gives 4,4,4,1,1.
                int repeat = int.Parse(parts[i + 1]);
                double repeated = ParseDouble(parts[i + 2]);
                // Writing stops at the array length, so values beyond count are ignored.
                for (int j = 0; j < repeat && index < count; j++)
                {
                    values[index] = repeated;
                    index++;
                }
                i += 2;
            }
            else if (index < count)
            {
                values[index] = ParseDouble(part);
                index++;
            }
        }

        double last = values[index - 1];
        for (int k = index; k < count; k++)
        {
            values[k] = last;
        }
        return values;
    }

    /// <summary>
    /// Each value is mapped as an x coordinate with y 0, which gives x*A + E; with A 2 and E 10,
    /// the value 3 becomes 16.
    /// </summary>
    internal static double[] ParseTransformedValues(string text, int count, AffineMatrix matrix)
    {
        double[] values = ParseRepeatedValues(text, count);
        if (matrix != null && values != null)
        {
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = TransformX(values[i], 0d, matrix);
            }
        }
        return values;
    }

    internal static double[] ParseArray(string text, int count, AffineMatrix matrix)
    {
        return ParseRepeatedValues(text, count);
    }

    /// <summary>
    /// Affine mapping x' = a*x + c*y + e; a null matrix leaves x unchanged.
    /// </summary>
    internal static double TransformX(double x, double y, AffineMatrix matrix)
    {
        if (matrix == null)
        {
            return x;
        }
        return x * matrix.GetA() + y * matrix.GetC() + matrix.GetE();
    }

    /// <summary>
    /// Affine mapping y' = b*x + d*y + f; a null matrix leaves y unchanged.
    /// </summary>
    internal static double TransformY(double x, double y, AffineMatrix matrix)
    {
        if (matrix == null)
        {
            return y;
        }
        return x * matrix.GetB() + y * matrix.GetD() + matrix.GetF();
    }

    /// <summary>
    /// The result length follows the token count, with no marker expansion and no padding.
    /// </summary>
    internal static double[] ParseDoubles(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }

        string[] parts = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        double[] values = new double[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            values[i] = ParseDouble(parts[i]);
        }
        return values;
    }

    internal static double ParseDouble(string text)
    {
        // Invariant culture makes "1.5" parse the same in every locale; exponents and thousands
        // separators are not allowed, so "1e3" throws FormatException.
        return double.Parse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Parses each node in order into an array of the same length, so an empty list gives an empty
    /// array.
    /// </summary>
    internal static XmlSectionParser[] ParseElements(XmlNodeList nodes)
    {
        XmlSectionParser[] result = new XmlSectionParser[nodes.Count];
        for (int i = 0; i < nodes.Count; i++)
        {
            result[i] = XmlSectionParser.Parse(nodes[i]);
        }
        return result;
    }

    internal static ItemCollection7[] ParseItems(XmlNodeList nodes)
    {
        ItemCollection7[] result = new ItemCollection7[nodes.Count];
        for (int i = 0; i < nodes.Count; i++)
        {
            result[i] = ItemCollection7.FromXml(nodes[i]);
        }
        return result;
    }
}
