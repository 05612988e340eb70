namespace System.Drawing
{
    using Aspose.Cells;
    using System;
    using System.Drawing.Utils;

    /// <summary>
    /// Font backed by a SkiaSharp typeface that the shared font cache resolves when the font is
    /// constructed. Dispose releases nothing.
    /// </summary>
    internal class Font : ICloneable, IDisposable
    {
        private FontFamily _family;
        private float _size;
        private FontStyle _style;
        private GraphicsUnit _unit;
        private byte _charset;
        private SkiaSharp.SKTypeface _skTypeface;
        private const byte _DefaultCharset = 1;

        public Font(Font prototype, FontStyle newStyle)
        {
            _family = prototype._family;
            _size = prototype._size;
            _style = newStyle;
            _unit = prototype._unit;
            _charset = prototype._charset;

            // The typeface is fetched again rather than copied, because a different style can
            // resolve to a different face of the same family.
            SetSKTypeface(prototype._family.Name, newStyle);
        }

        /// <summary>
        /// A charset of 1 is the default that every overload without a charset supplies.
        /// </summary>
        public Font(FontFamily family, float emSize, FontStyle style, GraphicsUnit unit) : this(family, emSize, style, unit, 1) { }

        public Font(FontFamily family, float emSize, FontStyle style, GraphicsUnit unit, byte gdiCharSet, bool gdiVerticalFont)
        {
            _family = family;
            _size = emSize;
            _style = style;
            _unit = unit;
            _charset = gdiCharSet;

            SetSKTypeface(family.Name, style);
        }

        public Font(FontFamily family, float emSize, FontStyle style, GraphicsUnit unit, byte gdiCharSet) : this(family, emSize, style, unit, gdiCharSet, false) { }
        public Font(FontFamily family, float emSize, FontStyle style) : this(family, emSize, style, GraphicsUnit.Point, 1, false) { }
        public Font(FontFamily family, float emSize, GraphicsUnit unit) : this(family, emSize, FontStyle.Regular, unit, 1, false) { }
        public Font(FontFamily family, float emSize) : this(family, emSize, FontStyle.Regular, GraphicsUnit.Point, 1, false) { }

        public Font(string familyName, float emSize, FontStyle style, GraphicsUnit unit, byte gdiCharSet, bool gdiVerticalFont)
        {
            _family = new FontFamily(familyName);
            _size = emSize;
            _style = style;
            _unit = unit;
            _charset = gdiCharSet;

            SetSKTypeface(familyName, style);
        }

        public Font(string familyName, float emSize, FontStyle style, GraphicsUnit unit, byte gdiCharSet) : this(familyName, emSize, style, unit, gdiCharSet, false) { }
        public Font(string familyName, float emSize, FontStyle style, GraphicsUnit unit) : this(familyName, emSize, style, unit, 1, false) { }
        public Font(string familyName, float emSize, FontStyle style) : this(familyName, emSize, style, GraphicsUnit.Point, 1, false) { }
        public Font(string familyName, float emSize, GraphicsUnit unit) : this(familyName, emSize, FontStyle.Regular, unit, 1, false) { }
        public Font(string familyName, float emSize) : this(familyName, emSize, FontStyle.Regular, GraphicsUnit.Point, 1, false) { }

        /// <summary>
        /// SizeInPoints indexes this table with (int)_unit, so entries must follow the numeric
        /// order of GraphicsUnit, and a unit above 6 throws. The DPI is read once, when the type is
        /// initialized. Example at 96 DPI: 12 pixels * 72 / 96 = 9 points.
        /// </summary>
        private static readonly float[] _pointUnitConversion =
        {
            72f / Aspose.Cells.Internal.Rendering.DPIUtil.GetDPI(),   // World
            72f / Aspose.Cells.Internal.Rendering.DPIUtil.GetDPI(),   // Display: device units (pixels)
            72f / Aspose.Cells.Internal.Rendering.DPIUtil.GetDPI(),   // Pixel
            1f,         // Point
            72f,        // Inch
            0.24f,      // Document: 1/300 of an inch
            2.8346457f, // 1 millimeter
        };

        /// <summary>Whether or not the font has bold characteristics.</summary>
        public bool Bold
        {
            get { return ((_style & FontStyle.Bold) > 0); }
        }

        /// <summary>The family that this font belongs to.</summary>
        public FontFamily FontFamily
        {
            get { return _family; }
        }

        public byte GdiCharSet
        {
            get { return _charset; }
        }

        /// <summary> Gets the line spacing of this font, rounded up to a whole number. </summary>
        public int Height
        {
            get { return (int)Math.Ceiling(GetHeight()); }
        }

        /// <summary>Whether or not that font has italic characteristics. </summary>
        public bool Italic
        {
            get { return ((_style & FontStyle.Italic) > 0); }
        }

        /// <summary> Gets the name of the font family this font is based on, as resolved by the typeface. This might not be the same as the name passed to the constructor.</summary>
        public string Name
        {
            get
            {
                string familyName = FontConfigsHelper.GetFontCache().GetEnglishFamilyName(_family.Name);
                // Keeps the requested name when its English form starts with the resolved
                // typeface's family name. Otherwise it reports the family the cache actually
                // substituted.
                return familyName.StartsWith(_skTypeface.FamilyName) ? _family.Name : _skTypeface.FamilyName;
            }
        }

        /// <summary> Gets the em-size, in the units of this Font object. </summary>
        public float Size
        {
            get { return _size; }
        }

        /// <summary>Gets the em-size of the font in points. </summary>
        public float SizeInPoints
        {
            // Example: 0.5 with GraphicsUnit.Inch gives 0.5 * 72 = 36 points.
            get { return _size * _pointUnitConversion[(int)_unit]; }
        }

        /// <summary>Gets the em-size of the font in pixels.</summary>
        public float SizeInPixels
        {
            get
            {
                // This uses the DPI current at call time, while the table above holds the DPI from
                // type initialization. Example at 96 DPI: 9 points * 96 / 72 = 12 pixels.
                return SizeInPoints * Aspose.Cells.Internal.Rendering.DPIUtil.GetDPI() / 72;
            }
        }

        /// <summary>Whether or not that font specifies a horizontal line through the font.</summary>
        public bool Strikeout
        {
            get { return ((_style & FontStyle.Strikeout) > 0); }
        }

        public FontStyle Style
        {
            get { return _style; }
        }

        /// <summary>Whether or not this font is underlined.</summary>
        public bool Underline
        {
            get { return ((_style & FontStyle.Underline) > 0); }
        }

        public GraphicsUnit Unit
        {
            get { return _unit; }
        }

        public float GetHeight()
        {
            using (var skPaint = new SkiaSharp.SKPaint())
            {
                // The paint is built from the resolved Name at the pixel size, so FontSpacing is
                // the recommended line distance in pixels at the current DPI.
                PaintUtil.UpdatePaint(skPaint, Name, SizeInPixels, _style);
                return skPaint.FontSpacing;
            }
        }

        /// <summary>Returns the height, in pixels, of this Font with the specified vertical resolution.</summary>
        public float GetHeight(float dpi)
        {
            // Rescales the current-DPI height to the given resolution. Example: 20 px at 96 DPI
            // becomes 40 at 192 dpi.
            return GetHeight() * dpi / Aspose.Cells.Internal.Rendering.DPIUtil.GetDPI();
        }

        /// <summary>Returns the height, in pixels, of this Font when drawn to the specified Graphics.</summary>
        public float GetHeight(Graphics graphics)
        {
            if (graphics == null) throw new ArgumentNullException(nameof(graphics));
            return GetHeight(graphics.DpiY);
        }

        public object Clone()
        {
            // The clone shares this font's FontFamily instance but fetches its own typeface.
            return new Font(this, this._style);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
        }

        public override bool Equals(object obj)
        {
            // The typeface is not compared, so two fonts that resolved to different faces can
            // still be equal.
            if (obj == (object)this) { return true; }
            Font font = (obj as Font);
            return ((((font != null) && font.FontFamily.Equals(this.FontFamily)) &&
                    ((font.GdiCharSet == this.GdiCharSet) &&
                    (font.Style == this.Style))) && ((font.Size == this.Size) && (font.Unit == this.Unit)));
        }

        public override int GetHashCode()
        {
            // Rotates style by 13 bits, unit by 26 and the integer part of size by 7. It uses only
            // fields that Equals also compares, so equal fonts hash alike. Sizes 12.2 and 12.7
            // share a hash.
            return (((((int)this._style << 0xd) | ((int)((uint)this._style >> 0x13))) ^
                    (((int)this._unit << 0x1a) | ((int)((uint)this._unit >> 6)))) ^
                    (((int)(uint)this._size << 7) | ((int)((uint)this._size >> 0x19))));
        }

        public SkiaSharp.SKTypeface GetSKNative()
        {
            return _skTypeface;
        }

        public void UpdatePaint(SkiaSharp.SKPaint paint)
        {
            // Uses the typeface fetched at construction rather than resolving the name again as
            // GetHeight does.
            PaintUtil.UpdatePaint(paint, _skTypeface, SizeInPixels, _style);
        }

        internal void SetSKTypeface(string familyName, FontStyle style)
        {
            _skTypeface = FontConfigsHelper.GetFontCache().FetchTypeface(familyName, style);
        }
    }
}
