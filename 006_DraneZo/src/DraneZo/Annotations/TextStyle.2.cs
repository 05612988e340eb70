using System;
using System.Text.RegularExpressions;
using System.Linq;
using System.Globalization;
#if NET40
using System.Drawing;
#endif
using DraneZo.Text;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Defines a text style of a free text annotation.
    /// </summary>
    public class TextStyle
    {
        private double _fontSize = -1.0;
        private HorizontalAlignment _horizontalAlignment = HorizontalAlignment.Left;
        private System.Drawing.Color _color = System.Drawing.Color.Black;
        private string _fontName;
        private Annotation _annotation;
        private bool _hasFontName;
        private bool _hasFontSize;
        private bool _hasColor;
        private bool _hasHorizontalAlignment;

        internal TextStyle(FreeTextAnnotation annotation)
        {
            try
            {
                Regex m1 =
                    RegexManager.CreateRegex(@"\/([a-zA-Z\-]+)\s+(\d+(\.\d+)?)\s+Tf|(\d+(\.\d+)?)\s+Tf\s+\/([a-zA-Z\-]+)");
                Regex m2 = RegexManager.CreateRegex(@"\\(\d+(\.\d+)?)\s+(\d+(\.\d+)?)\s+(\d+(\.\d+)?)\s+RG");
                Regex m3 = RegexManager.CreateRegex(@"\\(\w+)\s+q");

                var defaultStyle = annotation.DefaultStyle;
                if (defaultStyle == null)
                {
                    return;
                }

                Match m;
                m = m1.Match(defaultStyle);
                Match rg = m2.Match(defaultStyle);
                Match dq = m3.Match(defaultStyle);

                if (m.Captures.Count > 0)
                {
                    string fontName;
                    if (m.Groups[1].Success)
                    {
                        fontName = m.Groups[1].Value;
                        FontSize = Convert.ToDouble(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        fontName = m.Groups[6].Value;
                        FontSize = Convert.ToDouble(m.Groups[4].Value, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    int i = fontName.IndexOf(',');
                    if (i != -1)
                    {
                        fontName = fontName.Substring(0, i);
                    }
                    FontName = fontName;
                }

                if (rg.Captures.Count > 0)
                {
                    var red = Convert.ToInt16(rg.Groups[1].Value, 16);
                    var green = Convert.ToInt16(rg.Groups[3].Value, 16);
                    var blue = Convert.ToInt16(rg.Groups[5].Value, 16);
                    Color = System.Drawing.Color.FromArgb(red, green, blue);
                }
                if (dq.Captures.Count > 0)
                {
                    HorizontalAlignment = ToDottedHorizontalAlign(dq.Groups[1].Value);
                }
            }
            finally
            {
                this._annotation = annotation;
            }
        }

        private void Apply()
        {
            if (this._annotation != null)
            {
                string value = this.ToString();
                this._annotation.GetDictionary().Set(StringTable5.Lookup(-844185987), new PdfString((INodeContainer)this._annotation.GetDictionary(), value));
                this._annotation.ResetAppearance(this._annotation);
            }
        }

        /// <summary>
        /// Gets or sets the text fontname used in text view
        /// </summary>
        public string FontName
        {
            get { return (this._hasFontName) ? this._fontName : "Helvetica"; }
            set
            {
                this._fontName = value;
                this._hasFontName = true;
                Apply();
            }
        }

        /// <summary>
        /// Gets or sets the font size
        /// </summary>
        public double FontSize
        {
            get { return (this._hasFontSize) ? this._fontSize : 12; }
            set
            {
                this._fontSize = value;
                this._hasFontSize = true;
                Apply();
            }
        }

        /// <summary>
        /// Gets or sets the font alignment
        /// </summary>
        /// <remarks>Avoid using this property, use <see cref="TextStyle.HorizontalAlignment"/> instead</remarks>
        [Obsolete("Use HorizontalAlignment property")]
        public TextAlignment Alignment
        {
            get
            {
                switch (this.HorizontalAlignment)
                {
                    case HorizontalAlignment.Center:
                        return TextAlignment.Center;
                    case HorizontalAlignment.Left:
                        return TextAlignment.Left;
                    case HorizontalAlignment.Right:
                        return TextAlignment.Right;
                    default:
                        throw new PdfException("Invalid alignment");
                }
            }
            set
            {
                HorizontalAlignment aligment;
                switch (value)
                {
                    case TextAlignment.Center:
                        aligment = HorizontalAlignment.Center;
                        break;
                    case TextAlignment.Left:
                        aligment = HorizontalAlignment.Left;
                        break;
                    case TextAlignment.Right:
                        aligment = HorizontalAlignment.Right;
                        break;
                    default:
                        throw new NotSupportedException("not supported alignment");
                }
                this.HorizontalAlignment = aligment;
            }
        }

        /// <summary>
        /// Gets or sets the horizontal alignment.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment
        {
            get { return (this._hasHorizontalAlignment) ? this._horizontalAlignment : HorizontalAlignment.Left; }
            set
            {
                this._hasHorizontalAlignment = true;
                this._horizontalAlignment = value;
                Apply();
            }
        }

        /// <summary>
        /// Gets or sets the text color
        /// </summary>
        public System.Drawing.Color Color
        {
            get { return (this._hasColor) ? this._color : System.Drawing.Color.Black; }
            set
            {
                this._hasColor = true;
                this._color = value;
                Apply();
            }
        }

        private static HorizontalAlignment ToDottedHorizontalAlign(string value)
        {
            switch (value)
            {
                case "0": return HorizontalAlignment.Left;
                case "1": return HorizontalAlignment.Center;
                case "2": return HorizontalAlignment.Right;
                default: return HorizontalAlignment.Left;
            }
        }

        private static string ToDottedHorizontalAlign(HorizontalAlignment value)
        {
            switch (value)
            {
                case HorizontalAlignment.Left:
                    return "0";
                case HorizontalAlignment.Center:
                    return "1";
                case HorizontalAlignment.Right:
                    return "2";
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Returns a string built up from all defined values
        /// </summary>
        /// <returns>A string built up from all defined values</returns>
        public override string ToString()
        {
            string s = String.Empty;
            if (this._hasFontName || this._hasFontSize)
            {
                if (s != String.Empty) s += "|";
                s += "FontName=" + this.FontName + "|FontSize=" + this.FontSize.ToString() + StringTable5.Lookup(-844752525);
            }
            if (this._hasColor)
            {
                if (s != String.Empty) s += "|";
                var Rhex = Convert.ToString(this.Color.R, 16);
                var Ghex = Convert.ToString(this.Color.G, 16);
                var Bhex = Convert.ToString(this.Color.B, 16);
                if (Rhex.Length < 2) Rhex = "0" + Rhex;
                if (Ghex.Length < 2) Ghex = "0" + Ghex;
                if (Bhex.Length < 2) Bhex = "0" + Bhex;
                s += "TextColor=" + Rhex + Ghex + Bhex;
            }
            if (this._hasHorizontalAlignment)
            {
                if (s != String.Empty) s += "|";
                s += "TextAlign=" + ToDottedHorizontalAlign(this.HorizontalAlignment);
            }

            return s;
        }
    }

}
