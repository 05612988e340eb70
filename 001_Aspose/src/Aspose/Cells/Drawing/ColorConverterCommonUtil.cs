/*
 * Turns color text into System.Drawing colors. FromHtmlForNetCore tries, in order, #RRGGBB or #RGB
 * hex, the "LightGrey" spelling, a fixed table of system color names, and finally
 * ConvertFromString with the current culture. ConvertFromString accepts a named color, a quoted
 * name, a hex literal, or one, three or four integers separated by the culture's list separator.
 * Where a matching color exists, it maps the result back to a ColorTableUtil color. The system
 * color table is built on first use and then shared by all calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;

namespace Aspose.Cells.Drawing
{
    internal static class ColorConverterCommonUtil
    {
        /// <summary>
        /// Maps lowercase system color names to fixed ARGB colors; it stays null until the first
        /// lookup that needs it.
        /// </summary>
        private static Dictionary<string, Color> s_htmlSysColorTable;

        /// <summary>
        /// Convert an HTML or named color to a GDI+ color. HTML colors may be
        /// specified as #rrggbb, or #rgb. Named colors must be a member of 
        /// KnownColor enumeration.
        /// </summary>
        /// <param name="htmlColor">Color to convert.</param>
        /// <returns>Drawing color</returns>
        internal static Color FromHtmlForNetCore(string htmlColor)
        {
            Color color = Color.Empty;

            // return color.empty if empty string.
            if ((htmlColor == null) || (htmlColor.Length == 0))
                return color;

            // try parsing #RRGGBB or #RGB ...
            if (htmlColor[0] == '#'
                && (htmlColor.Length == 7 || htmlColor.Length == 4))
            {
                // Each hex pair is read in turn, and alpha is opaque. A black result is still not
                // empty, because Color.IsEmpty tests for Color.Empty rather than for zero
                // channels, so black does not fall through to the lookups below.
                if (htmlColor.Length == 7)
                {
                    color = Color.FromArgb(
                        Convert.ToInt32(htmlColor.Substring(1, 2), 16),
                        Convert.ToInt32(htmlColor.Substring(3, 2), 16),
                        Convert.ToInt32(htmlColor.Substring(5, 2), 16)
                        );
                }
                else
                {
                    // Each digit is doubled, so "#f0a" reads as ff, 00, aa. Invalid hex digits in
                    // either form throw from Convert.ToInt32 here, outside the wrapping try below.
                    string red = htmlColor[1].ToString();
                    string green = htmlColor[2].ToString();
                    string blue = htmlColor[3].ToString();
                    color = Color.FromArgb(
                        Convert.ToInt32(red + red, 16),
                        Convert.ToInt32(green + green, 16),
                        Convert.ToInt32(blue + blue, 16)
                        );
                }
            }

            if (color.IsEmpty && String.Equals(htmlColor, "LightGrey", StringComparison.OrdinalIgnoreCase))
            {
                color = Color.LightGray;
            }

            // On a miss, TryGetValue writes default(Color), which is Color.Empty, so the next step
            // still runs.
            if (color.IsEmpty)
            {
                if (s_htmlSysColorTable == null)
                {
                    InitializeHtmlSysColorTable();
                }
                // case: system colors...
                s_htmlSysColorTable.TryGetValue(htmlColor.ToLowerInvariant(), out color);
            }

            if (color.IsEmpty)
            {
                // case: common framework colors...
                try
                {
                    // Any exception from ConvertFromString, including its own ArgumentException,
                    // is rethrown as an ArgumentException that names htmlColor and keeps the
                    // original as its inner exception.
                    color = ConvertFromString(htmlColor, CultureInfo.CurrentCulture);
                }
                catch (Exception ex)
                {
                    throw new ArgumentException(ex.Message, nameof(htmlColor), ex);
                }
            }

            return color;
        }

        /// <summary>
        /// Fills the table with 27 entries, which matches the initial capacity. Keys are lowercase
        /// because lookups lowercase the input with the invariant culture. Values are fixed ARGB
        /// numbers, so they do not follow the running system's theme.
        /// </summary>
        private static void InitializeHtmlSysColorTable()
        {
            s_htmlSysColorTable = new Dictionary<string, Color>(27)
            {
                ["activeborder"] = Color.FromArgb(-2830136)
                , ["activecaption"] = Color.FromArgb(-16755485)
                , ["appworkspace"] = Color.FromArgb(-8355712)
                , ["background"] = Color.FromArgb(-16757096)
                , ["buttonface"] = Color.FromArgb(-1250856)
                , ["buttonhighlight"] = Color.FromArgb(-1)
                , ["buttonshadow"] = Color.FromArgb(-5461863)
                , ["buttontext"] = Color.FromArgb(-16777216)
                , ["captiontext"] = Color.FromArgb(-1)
                , ["graytext"] = Color.FromArgb(-5461863)
                , ["highlight"] = Color.FromArgb(-13538619)
                , ["highlighttext"] = Color.FromArgb(-1)
                , ["inactiveborder"] = Color.FromArgb(-2830136)
                , ["inactivecaption"] = Color.FromArgb(-8743201)
                , ["inactivecaptiontext"] = Color.FromArgb(-2562824)
                , ["infobackground"] = Color.FromArgb(-31)
                , ["infotext"] = Color.FromArgb(-16777216)
                , ["menu"] = Color.FromArgb(-1)
                , ["menutext"] = Color.FromArgb(-16777216)
                , ["scrollbar"] = Color.FromArgb(-2830136)
                , ["threeddarkshadow"] = Color.FromArgb(-9343132)
                , ["threedface"] = Color.FromArgb(-1250856)
                , ["threedhighlight"] = Color.FromArgb(-921630)
                , ["threedlightshadow"] = Color.FromArgb(-1)
                , ["window"] = Color.FromArgb(-1)
                , ["windowframe"] = Color.FromArgb(-16777216)
                , ["windowtext"] = Color.FromArgb(-16777216)
            };
        }

        /// <summary>
        /// Parses the trimmed text: whitespace-only text gives Color.Empty, and a ColorTableUtil
        /// name takes precedence over every other form. Debug.Assert checks culture only in debug
        /// builds.
        /// </summary>
        public static Color ConvertFromString(string strValue, CultureInfo culture)
        {
            Debug.Assert(culture != null);

            string text = strValue.Trim();
            if (text.Length == 0)
            {
                return Color.Empty;
            }

            Color color;
            if (ColorTableUtil.TryGetNamedColor(text, out var unknownValue))
            {
                return unknownValue;
            }

            // Only the first character of the culture's list separator is used, e.g. ',' under
            // en-US.
            char listSeparator = culture.TextInfo.ListSeparator[0];
            if (!text.Contains(listSeparator.ToString()))
            {
                // A name in matching single or double quotes is passed to Color.FromName without
                // its quotes.
                if (text.Length >= 2
                    && (text[0] == '\'' || text[0] == '"') && text[0] == text[text.Length - 1])
                {
                    string colorName = text.Substring(1, text.Length - 2);
                    return Color.FromName(colorName);
                }

                // Six hex digits after #, 0x or &h are OR-ed with 0xFF000000, so alpha is always
                // opaque. Longer hex such as #AARRGGBB skips this branch and is read below as one
                // integer that carries its own alpha.
                if ((text.Length == 7 && text[0] == '#')
                    || (text.Length == 8 && (text.StartsWith("0x") || text.StartsWith("0X")))
                    || (text.Length == 8 && (text.StartsWith("&h") || text.StartsWith("&H"))))
                {
                    return PossibleKnownColor(Color.FromArgb(unchecked((int)0xFF000000) | IntFromString(text, culture)));
                }
            }

            // Example with a ',' separator: "255, 128, 0" gives three ints and an opaque RGB
            // color. Four values are read as alpha, red, green, blue, and any other count throws.
            // Color.FromArgb rejects components outside 0–255.
            string[] strArray = text.Split(listSeparator);
            int[] numArray = new int[strArray.Length];
            for (int i = 0; i < numArray.Length; i++)
            {
                numArray[i] = IntFromString(strArray[i], culture);
            }

            color = Color.Empty;
            switch (numArray.Length)
            {
                case 1:
                    color = PossibleKnownColor(Color.FromArgb(numArray[0]));
                    break;

                case 3:
                    color = PossibleKnownColor(Color.FromArgb(numArray[0], numArray[1], numArray[2]));
                    break;

                case 4:
                    color = PossibleKnownColor(Color.FromArgb(numArray[0], numArray[1], numArray[2], numArray[3]));
                    break;
                default:
                    throw new ArgumentException("Invalid color", nameof(text));
            }

            return color;
        }

        /// <summary>
        /// Returns the first ColorTableUtil color with the same ARGB value, otherwise the input
        /// unchanged, scanning the table linearly on each call.
        /// </summary>
        private static Color PossibleKnownColor(Color color)
        {
            int argb = color.ToArgb();
            foreach (System.Drawing.Color origin in ColorTableUtil.Colors.Values)
            {
                if (origin.ToArgb() == argb)
                {
                    return origin;
                }
            }

            return color;
        }


        /// <summary>
        /// Trims the token, then reads it as hex after a # prefix or after 0x or &amp;h in any
        /// case, and otherwise as a decimal integer in the culture's number format. Every failure
        /// becomes an ArgumentException with the cause as its inner exception, including an empty
        /// token that makes text[0] throw.
        /// </summary>
        private static int IntFromString(string text, CultureInfo culture)
        {
            text = text.Trim();
            try
            {
                if (text[0] == '#')
                {
                    return IntFromString(text.Substring(1), 16);
                }

                if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) || text.StartsWith("&h", StringComparison.OrdinalIgnoreCase))
                {
                    return IntFromString(text.Substring(2), 16);
                }

                Debug.Assert(culture != null);

                NumberFormatInfo formatInfo = culture.GetFormat(typeof(NumberFormatInfo)) as NumberFormatInfo;
                return IntFromString(text, formatInfo);
            }
            catch (Exception innerException)
            {
                throw new ArgumentException("Convert invalid primitive", nameof(text), innerException);
            }
        }

        /// <summary>
        /// With radix 16, Convert.ToInt32 reads eight digits as a two's-complement value, so a
        /// leading FF alpha gives a negative int that Color.FromArgb(int) still accepts.
        /// </summary>
        private static int IntFromString(string value, int radix)
        {
            return Convert.ToInt32(value, radix);
        }

        /// <summary>
        /// NumberStyles.Integer allows surrounding whitespace and a leading sign.
        /// </summary>
        private static int IntFromString(string value, NumberFormatInfo formatInfo)
        {
            return int.Parse(value, NumberStyles.Integer, formatInfo);
        }
    }
}
