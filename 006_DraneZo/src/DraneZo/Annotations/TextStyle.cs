/*
 * Parses the default style string of a FreeTextAnnotation into font name, font size, color and
 * horizontal alignment, and writes changes back to the annotation. The constructor matches the
 * string against three regular expressions and applies each match through the public setters. Each
 * setter marks its value as provided and calls SaveStyle, which stores ToString's output in the
 * annotation's engine dictionary and regenerates its appearance. Values never provided read as
 * defaults and are left out of ToString. The annotation field is set only in the constructor's
 * finally block, so values applied during parsing are not saved back.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using DraneZo.Text;
using Color = System.Drawing.Color;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Class representing text formatting mechanism.
    /// </summary>
    public class TextStyle
    {
        /// <summary>
        /// Stays null until the constructor's finally block; SaveStyle relies on this to skip
        /// writing while the constructor itself calls the setters.
        /// </summary>
        private Annotation annotation;

        private string fontName;
        private double fontSize = -1;
        private HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left;
        private Color color = Color.Black;
        /// <summary>
        /// Each Provided flag records whether a value came from parsing or from a setter. While a
        /// flag is false its getter returns a default and ToString omits that part.
        /// </summary>
        private bool styleProvided;
        private bool fontSizeProvided;
        private bool colorProvided;
        private bool horzAlignProvided;

        internal TextStyle(FreeTextAnnotation fta)
        {
            try
            {
                // Three patterns, one for font name and size, one for color and one for alignment;
                // each is applied only when it matches.
                var r1 = RegexManager.CreateRegex(StringDecoder2.GetString(1581166538));
                var r2 = RegexManager.CreateRegex(StringDecoder2.GetString(1581166502));
                var r3 = RegexManager.CreateRegex(StringDecoder2.GetString(1581166201));

                // initialize to default values if DefaultStyle is null
                var style = fta.DefaultStyle;
                // A null default style leaves every flag unset, so all getters return defaults,
                // and the finally block still attaches the annotation.
                if (style == null)
                {
                    return;
                }

                // parse style
                var m1 = r1.Match(style);
                var m2 = r2.Match(style);
                var m3 = r3.Match(style);

                // set font style and size
                if (m1.Captures.Count > 0)
                {
                    string name;
                    // The font pattern has two alternatives that place name and size in different
                    // groups: groups 1 and 2 when the first alternative succeeds, groups 4 and 3
                    // otherwise. Sizes are parsed with the invariant culture.
                    if (m1.Groups[1].Success)
                    {
                        name = m1.Groups[1].Value;
                        FontSize = Convert.ToDouble(m1.Groups[2].Value, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        name = m1.Groups[4].Value;
                        FontSize = Convert.ToDouble(m1.Groups[3].Value, CultureInfo.InvariantCulture);
                    }

                    // Only the part before the first comma is kept, so Name,Bold becomes Name.
                    int charAt = name.IndexOf(',');

                    if (charAt != -1)
                    {
                        name = name.Substring(0, charAt);
                    }

                    FontName = name;
                }

                // set font color
                if (m2.Captures.Count > 0)
                {
                    // Each channel group is read as hexadecimal; for example, 1f gives 31 and ff
                    // gives 255.
                    var r = Convert.ToInt16(m2.Groups[2].Value, 16);
                    var g = Convert.ToInt16(m2.Groups[3].Value, 16);
                    var b = Convert.ToInt16(m2.Groups[4].Value, 16);
                    Color = Color.FromArgb(r, g, b);
                }

                // set horizontal alignment if specified
                if (m3.Captures.Count > 0)
                {
                    HorizontalAlignment = ToHorzAlign(m3.Groups[1].Value);
                }
            }
            finally
            {
                // Runs on every exit, including the early return and exceptions, so the annotation
                // is attached even when parsing stopped.
                this.annotation = fta;
            }
        }

        /// <summary>
        /// Serializes the current state, stores it on the annotation and regenerates the
        /// appearance, so each setter call re-renders once.
        /// </summary>
        private void SaveStyle()
        {
            // return if quit from constructor due to thrown exception or invalid parameter (ftAnnot==null)
            if (this.annotation != null)
            {
                var style = ToString();
                this.annotation.GetEngineDict().AddChild(StringDecoder2.GetString(1581218477), new EncodedText2(this.annotation.GetEngineDict(), style));
                this.annotation.RegenerateAppearance(this.annotation);
            }
        }

        /// <summary>
        /// Gets or sets font name.
        /// </summary>
        public string FontName
        {
            get
            {
                // Until a font name is provided, the getter returns a fixed default name, just as
                // FontSize returns 12.
                return styleProvided ? this.fontName : StringDecoder2.GetString(1580463081);
            }
            set
            {
                fontName = value;
                styleProvided = true;
                SaveStyle();
            }
        }

        /// <summary>
        /// Gets or sets font size (default = 12, max full page height).
        /// </summary>
        public double FontSize
        {
            get
            {
                return fontSizeProvided ? fontSize : 12;
            }
            set
            {
                fontSize = value;
                fontSizeProvided = true;
                SaveStyle();
            }
        }

        /// <summary>
        /// Gets or sets alignment type.
        /// </summary>
        [Obsolete("Use HorizontalAlignment property")]
        public TextAlignment Alignment
        {
            get
            {
                // Only Center, Left and Right are mapped; any other HorizontalAlignment value
                // throws PdfException.
                switch (this.HorizontalAlignment)
                {
                    case HorizontalAlignment.Center:
                        return TextAlignment.Center;

                    case HorizontalAlignment.Left:
                        return TextAlignment.Left;

                    case HorizontalAlignment.Right:
                        return TextAlignment.Right;
                }

                throw new PdfException(StringDecoder2.GetString(1581166109));
            }
            set
            {
                HorizontalAlignment align;
                switch (value)
                {
                    case TextAlignment.Center:
                        align = HorizontalAlignment.Center;
                        break;

                    case TextAlignment.Left:
                        align = HorizontalAlignment.Left;
                        break;

                    case TextAlignment.Right:
                        align = HorizontalAlignment.Right;
                        break;

                    // Unknown TextAlignment values throw NotSupportedException before anything is
                    // stored.
                    default:
                        throw new NotSupportedException(StringDecoder2.GetString(1581216482));
                }
                HorizontalAlignment = align;
            }
        }

        /// <summary>
        /// Gets or sets alignment type.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment
        {
            get { return horzAlignProvided ? horizontalAlignment : HorizontalAlignment.Left; }
            set
            {
                horzAlignProvided = true;
                horizontalAlignment = value;
                SaveStyle();
            }
        }

        /// <summary>
        /// Gets or sets text color.
        /// </summary>
        public Color Color
        {
            get
            {
                return colorProvided ? color : Color.Black;
            }
            set
            {
                colorProvided = true;
                color = value;
                SaveStyle();
            }
        }

        /// <summary>
        /// Comparison is ordinal and case-sensitive. Unrecognized strings map to Left, the same
        /// value as the default.
        /// </summary>
        private static HorizontalAlignment ToHorzAlign(string a)
        {
            if (a == StringDecoder2.GetString(1580725851))
            {
                return HorizontalAlignment.Left;
            }

            if (a == StringDecoder2.GetString(1580718322))
            {
                return HorizontalAlignment.Center;
            }

            if (a == StringDecoder2.GetString(1580719903))
            {
                return HorizontalAlignment.Right;
            }

            return HorizontalAlignment.Left;
        }

        /// <summary>
        /// Inverse of ToHorzAlign; values without their own string are written as the Left string.
        /// </summary>
        private static string FromHorzAlign(HorizontalAlignment ha)
        {
            switch (ha)
            {
                case HorizontalAlignment.Center:
                    return StringDecoder2.GetString(1580718322);

                case HorizontalAlignment.Left:
                    return StringDecoder2.GetString(1580725851);

                case HorizontalAlignment.Right:
                    return StringDecoder2.GetString(1580719903);

                default:
                    return StringDecoder2.GetString(1580725851);
            }
        }

        /// <summary>
        /// Returns string representation of current style.
        /// </summary>
        /// <returns>String representation of current style.</returns>
        public override string ToString()
        {
            var style = new StringBuilder();

            // The font part is written when either the name or the size was provided. It uses the
            // getters, so the other value falls back to its default; with only size 14 set, the
            // default name is written with 14.
            if (styleProvided || fontSizeProvided)
            {
                style.Append(StringDecoder2.GetString(1581166112));
                style.Append(FontName);
                style.Append(' ');
                style.Append(FontSize.ToString(CultureInfo.InvariantCulture));
                style.Append(StringDecoder2.GetString(1580709982));
            }

            if (colorProvided)
            {
                // Parts are joined with ';' only after an earlier part exists, so the string never
                // starts with a separator.
                if (style.Length > 0)
                {
                    style.Append(';');
                }

                // Convert.ToString with base 16 gives lowercase hex without padding, and the
                // switches below pad one-digit channels with 0. R=10, G=255, B=0 becomes 0a, ff,
                // 00.
                var rs = Convert.ToString(Color.R, 16);
                var gs = Convert.ToString(Color.G, 16);
                var bs = Convert.ToString(Color.B, 16);

                style.Append(StringDecoder2.GetString(1581166135));

                switch (rs.Length)
                {
                    case 1:
                        style.Append('0');
                        style.Append(rs);
                        break;

                    case 2:
                        style.Append(rs);
                        break;

                    default:
                        break;
                }

                switch (gs.Length)
                {
                    case 1:
                        style.Append('0');
                        style.Append(gs);
                        break;

                    case 2:
                        style.Append(gs);
                        break;

                    default:
                        break;
                }

                switch (bs.Length)
                {
                    case 1:
                        style.Append('0');
                        style.Append(bs);
                        break;

                    case 2:
                        style.Append(bs);
                        break;
                }
            }

            if (horzAlignProvided)
            {
                if (style.Length > 0)
                {
                    style.Append(';');
                }

                style.Append(StringDecoder2.GetString(1581166276));

                style.Append(FromHorzAlign(this.HorizontalAlignment));
            }

            return style.ToString();
        }
    }
}
