/*
 * Converts length strings with an optional unit suffix into float lengths. ParseLength splits the
 * number from its suffix, and ConvertLength scales the number by a factor chosen from that suffix.
 * For percentages or relative requests, ConvertLength also scales by the width, height or diagonal
 * of a reference size. Non-relative results that don't depend on an element are memoised per
 * instance, keyed by the input text. The default width and height are used as the reference size
 * whenever the caller passes SizeF.Empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

internal sealed class LengthConverter2
{
    /// <summary>
    /// Maps the exact input text to its converted length; only ConvertLength adds to it, and only
    /// for cacheable results.
    /// </summary>
    private readonly Dictionary<string, float> cache;

    /// <summary>
    /// Property names whose relative or percentage lengths scale with the reference width; a name
    /// found in several of these lists is scaled by each.
    /// </summary>
    private readonly List<string> widthProperties;

    private readonly List<string> heightProperties;

    /// <summary>
    /// Property names scaled by sqrt(w² + h²) / sqrt(2); for a 300 by 400 size that is 500 / 1.414,
    /// about 353.6.
    /// </summary>
    private readonly List<string> diagonalProperties;

    private float defaultWidth;

    private float defaultHeight;

    public float GetDefaultWidth()
    {
        return defaultWidth;
    }

    public void SetDefaultWidth(float value)
    {
        defaultWidth = value;
    }

    public float GetDefaultHeight()
    {
        return defaultHeight;
    }

    public void SetDefaultHeight(float value)
    {
        defaultHeight = value;
    }

    /// <summary>
    /// Non-relative conversion against the default width and height.
    /// </summary>
    internal float ConvertLength(string value, string propertyName, ElementNode7 element)
    {
        return ConvertLength(value, propertyName, element, SizeF.Empty, false);
    }

    internal float ConvertLength(string value, string propertyName, ElementNode7 element, SizeF referenceSize, bool relative)
    {
        // The cache is keyed by the text alone and is only consulted for non-relative conversions;
        // values that depend on the element are never stored.
        if (!relative && cache.ContainsKey(value))
        {
            return cache[value];
        }
        try
        {
            string unit = string.Empty;
            // Parse failures throw and reach the catch below, which returns 0.
            float length = ParseLength(value, out unit);
            bool cacheable = !relative;
            if (unit != null)
            {
                if (FontMetricTables.FontMetricTable06 == null)
                {
                    // Built lazily once and shared through a static field; the empty key maps a
                    // plain number with no suffix to kind 0.
                    FontMetricTables.FontMetricTable06 = new Dictionary<string, int>(10)
                    {
                        {
                            string.Empty,
                            0
                        },
                        {
                            StringTable5.Lookup(-844740173),
                            1
                        },
                        {
                            StringTable5.Lookup(-844752525),
                            2
                        },
                        {
                            StringTable5.Lookup(-844740187),
                            3
                        },
                        {
                            StringTable5.Lookup(-844740180),
                            4
                        },
                        {
                            StringTable5.Lookup(-844751658),
                            5
                        },
                        {
                            StringTable5.Lookup(-844740166),
                            6
                        },
                        {
                            StringTable5.Lookup(-844740031),
                            7
                        },
                        {
                            StringTable5.Lookup(-844740024),
                            8
                        },
                        {
                            StringTable5.Lookup(-844740001),
                            9
                        }
                    };
                }
                if (FontMetricTables.FontMetricTable06.TryGetValue(unit, out var unitKind))
                {
                    switch (unitKind)
                    {
                        case 0:
                        case 1:
                            // A bare number such as "20" parses with an empty unit and becomes 15.
                            length *= 0.75f;
                            break;
                        case 3:
                            {
                                // Depends on the element, so it is never cached. The font size is
                                // read from the element's dictionary and converted recursively.
                                // The property-name check stops that lookup recursing into itself,
                                // and a missing entry leaves the factor at 1.
                                cacheable = false;
                                float fontSize = 1f;
                                if (propertyName != StringTable5.Lookup(-844736787) && element != null && element.eggj.ContainsKey(StringTable5.Lookup(-844736787)))
                                {
                                    fontSize = ConvertLength(element.eggj[StringTable5.Lookup(-844736787)], StringTable5.Lookup(-844736787), element);
                                }
                                length *= fontSize;
                                break;
                            }
                        case 4:
                            length /= 4.30554f;
                            break;
                        case 5:
                            // Left as the raw number here; the percentage branches below apply the
                            // reference dimension.
                            cacheable = false;
                            break;
                        case 6:
                            length *= 72f;
                            break;
                        case 7:
                            length *= 28.346f;
                            break;
                        case 8:
                            length *= 2.8346f;
                            break;
                        case 9:
                            length *= 12f;
                            break;
                    }
                }
            }
            if (cacheable)
            {
                // Percentage and element-dependent kinds are excluded, so a cached value never
                // includes reference-size scaling.
                cache.Add(value, length);
            }
            SizeF size = ((!referenceSize.IsEmpty) ? referenceSize : new SizeF(defaultWidth, defaultHeight));
            if (relative)
            {
                // Percentages become fractions (50 becomes 0.5). Other values are divided by 0.75,
                // which undoes the factor applied to kinds 0 and 1, so "20" goes to 15 and back to
                // 20 before dimension scaling.
                length = (unit.EndsWith(StringTable5.Lookup(-844751658)) ? (length / 100f) : (length / 0.75f));
                if (widthProperties.Contains(propertyName))
                {
                    length *= size.Width;
                }
                if (heightProperties.Contains(propertyName))
                {
                    length *= size.Height;
                }
                if (diagonalProperties.Contains(propertyName))
                {
                    length *= (float)(Math.Sqrt(size.Width * size.Width + size.Height * size.Height) / Math.Sqrt(2.0));
                }
            }
            else if (value.EndsWith(StringTable5.Lookup(-844751658)))
            {
                if (widthProperties.Contains(propertyName))
                {
                    // For example, 50 against a 200-wide reference becomes 50 * 2 = 100.
                    length *= size.Width / 100f;
                }
                if (heightProperties.Contains(propertyName))
                {
                    length *= size.Height / 100f;
                }
                if (diagonalProperties.Contains(propertyName))
                {
                    length *= (float)(Math.Sqrt(size.Width * size.Width + size.Height * size.Height) / Math.Sqrt(2.0)) / 100f;
                }
            }
            return length;
        }
        catch (Exception)
        {
            // Any parse or conversion failure yields 0 instead of an exception.
            return 0f;
        }
    }

    internal float ParseLength(string value, out string unit)
    {
        unit = string.Empty;
        string number = value;
        if (value.Length >= 3)
        {
            // A two-character tail counts as a unit only if, with dots trimmed, it doesn't parse
            // as a number. So "12ab" gives "ab" and "12", while "150" keeps an empty unit.
            string suffix = value.Substring(value.Length - 2, 2);
            if (!float.TryParse(suffix.Trim(new[] { '.' }), out var _))
            {
                unit = value.Substring(value.Length - 2, 2);
                number = value.Substring(0, value.Length - 2);
            }
        }
        // A one-character suffix match overrides any two-character unit taken above.
        if (value.EndsWith(StringTable5.Lookup(-844751658)))
        {
            unit = value.Substring(value.Length - 1, 1);
            number = value.Substring(0, value.Length - 1);
        }
        // Anything from the first space on is dropped, so "12 ab" leaves the number "12".
        int spaceIndex = number.IndexOf(' ');
        if (spaceIndex > 0)
        {
            number = number.Substring(0, spaceIndex);
        }
        // The invariant culture makes the dot the decimal separator whatever the current culture.
        return (float)decimal.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    internal float PercentOfRectangle(RectangleF rectangle, float percent, bool useHeight)
    {
        // Example: a 200-wide rectangle at 25 gives 200 / 100 * 25 = 50.
        return ((!useHeight) ? rectangle.Width : rectangle.Height) / 100f * percent;
    }
}
