namespace System.Drawing
{
    using Aspose.Cells;
    using SkiaSharp;
    using System;
    using System.Drawing.Text;
    using System.Drawing.Utils;

    /// <summary>Defines a group of type faces having a similar basic design and certain variations in styles. This class cannot be inherited.</summary>
    internal sealed class FontFamily : IDisposable
    {
        /// <summary>
        /// The paint and metrics are cached for one style at a time. Alternating between two styles
        /// recomputes them on every call.
        /// </summary>
        private FontStyle _lastStyle;
        private SKFontMetrics _skFontMetrics;
        private SKPaint _skPaint;

        /// <summary>
        /// Created once, at type initialization, and shared by all instances for installed-font
        /// checks and Families.
        /// </summary>
        private static readonly FontCollection _gInstalledFontCollection = new InstalledFontCollection();

        private string _name;

        public FontFamily(string name) : this(name, false) { }

        /// <summary>
        /// With checkName false the name is kept exactly as given. With true it is mapped to its
        /// English name and replaced by the sans-serif default when that font is not installed.
        /// </summary>
        internal FontFamily(string name, bool checkName)
        {
            if (checkName)
            {
                string fontName = FontConfigsHelper.GetFontCache().GetEnglishFamilyName(name);

                if (_gInstalledFontCollection.ContainsEnglishName(fontName))
                {
                    _name = fontName;
                    return;
                }
                else
                {
                    _name = ToGenericFontName(GenericFontFamilies.SansSerif);
                }
            }
            else
            {
                _name = name;
            }
        }

        public FontFamily(string name, FontCollection fontCollection)
        {
            // fontCollection must not be null; it is dereferenced without a check.
            string fontName = FontConfigsHelper.GetFontCache().GetEnglishFamilyName(name);

            if (fontCollection.ContainsEnglishName(fontName))
            {
                _name = fontName;
                return;
            }
            else
            {
                _name = ToGenericFontName(GenericFontFamilies.SansSerif);
            }
        }

        public FontFamily(GenericFontFamilies genericFamily)
        {
            _name = ToGenericFontName(genericFamily);
        }

        /// <summary>
        /// Every value other than SansSerif and Serif, Monospace included, maps to Courier New.
        /// </summary>
        private static string ToGenericFontName(GenericFontFamilies genericFamily)
        {
            string name;
            switch (genericFamily)
            {
                case GenericFontFamilies.SansSerif:
                    name = "Microsoft Sans Serif";
                    break;
                case GenericFontFamilies.Serif:
                    name = "Times New Roman";
                    break;
                default:
                    name = "Courier New";
                    break;
            }
            return name;
        }


        public static FontFamily[] Families
        {
            get
            {
                return _gInstalledFontCollection.Families;
            }
        }

        /// <summary>Gets a generic monospace FontFamily.</summary>
        public static FontFamily GenericMonospace
        {
            get
            {
                // Each access creates a new instance. Instances are equal by name, so compare them
                // with Equals.
                return new FontFamily(GenericFontFamilies.Monospace);
            }
        }

        /// <summary>Gets a generic sans serif FontFamily.</summary>
        public static FontFamily GenericSansSerif
        {
            get
            {
                return new FontFamily(GenericFontFamilies.SansSerif);
            }
        }

        /// <summary>Gets a generic serif FontFamily object.</summary>
        public static FontFamily GenericSerif
        {
            get
            {
                return new FontFamily(GenericFontFamilies.Serif);
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == (object)this)
            {
                return true;
            }

            FontFamily family = (obj as FontFamily);
            // The string == comparison is ordinal and case-sensitive, so "arial" and "Arial" are
            // different families.
            return ((family != null) && (family._name == _name));
        }

        public override int GetHashCode()
        {
            return _name.GetHashCode();
        }

        public string GetName(int language)
        {
            return _name;
        }

        private void Dispose(bool disposing)
        {
            if (disposing && _skPaint != null)
            {
                _skPaint.Dispose();
                _skPaint = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary> Returns the cell ascent, in design units, of this FontFamily object for the specified style or combination of styles. </summary>
        public int GetCellAscent(FontStyle style)
        {
            // Skia reports ascent as a negative offset above the baseline, hence Abs. The int cast
            // truncates toward zero.
            return (int)Math.Abs(GetFontMetrics(style).Ascent);
        }

        /// <summary> Returns the cell descent, in design units, of this FontFamily object for the specified style or combination of styles. </summary>
        public int GetCellDescent(FontStyle style)
        {
            return (int)Math.Abs(GetFontMetrics(style).Descent);
        }

        /// <summary> Returns the em-height, in design units, of this FontFamily object for the specified style or combination of styles. </summary>
        public int GetEmHeight(FontStyle style)
        {
            // Called only for its side effect: it creates the paint and configures it for this
            // style before the typeface is read.
            this.GetFontMetrics(style);
            return (int)_skPaint.Typeface.UnitsPerEm;
        }

        /// <summary> Returns the line spacing, in design units, of this FontFamily object for the specified style or combination of styles. </summary>
        public int GetLineSpacing(FontStyle style)
        {

            this.GetFontMetrics(style);
            return (int)_skPaint.FontSpacing;
        }

        private SKFontMetrics GetFontMetrics(FontStyle style)
        {
            // The null check is needed because _lastStyle starts as the default FontStyle value. A
            // first request for that style would otherwise skip creating the paint.
            if (this._lastStyle != style || (_skPaint == null))
            {
                this._lastStyle = style;
                if (_skPaint == null)
                {
                    _skPaint = new SKPaint();
                }

                PaintUtil.UpdatePaint(this._skPaint, _name, style);
                this._skFontMetrics = _skPaint.FontMetrics;
            }

            return this._skFontMetrics;
        }

    }
}
