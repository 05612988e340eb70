using System;
using System.IO;
namespace SelneNo
{
    /// <summary>
    /// Represents a CMYK color.
    /// </summary>
    [Serializable]
    internal struct CmykColor
    {
        /// <summary>
        /// The default struct has value 0 and isNonEmptyColor false, which is exactly what IsEmpty
        /// tests for.
        /// </summary>
        private static readonly CmykColor empty;
        // we need to distinguish fully transparent color with packed argb value = 0 and Color.Empty which has packed argb = 0
        // we need this boolean
        private readonly bool isNonEmptyColor;
        /// <summary>
        /// Packs C into bits 24-31, M into 16-23, Y into 8-15 and K into 0-7. It is held in a long
        /// so that a cyan of 128 or more still reads as a positive number.
        /// </summary>
        private readonly long value;
        static CmykColor()
        {
            empty = new CmykColor();
        }
        /// <summary>
        /// Every packed value goes through here and counts as non-empty, even 0, so FromCmyk(0, 0,
        /// 0, 0) is not Empty.
        /// </summary>
        private CmykColor(long value)
        {
            this.value = value;
            this.isNonEmptyColor = true;
        }
        #region 'Public API'
        /// <summary>
        /// Gets a <see cref="CmykColor"/> that has not been specified.
        /// </summary>
        /// <value>A <see cref="CmykColor"/> that has no value.</value>
        public static CmykColor Empty
        {
            get { return empty; }
        }
        /// <summary>
        /// Gets the cyan component value of this color.
        /// </summary>
        /// <value>The cyan component value of this color.</value>
        public byte C
        {
            // The masks keep only the component's own byte, and the shifts match the layout
            // written by PackCmyk.
            get { return (byte)((this.value >> 24) & 0xFF); }
        }
        /// <summary>
        /// Gets the magenta component value of this color.
        /// </summary>
        /// <value>The magenta component value of this color.</value>
        public byte M
        {
            get { return (byte)((this.value >> 16) & 0xFF); }
        }
        /// <summary>
        /// Gets the yellow component value of this color.
        /// </summary>
        /// <value>The yellow component value of this color.</value>
        public byte Y
        {
            get { return (byte)((this.value >> 8) & 0xFF); }
        }
        /// <summary>
        /// Gets the black component value of this color.
        /// </summary>
        /// <value>The black component value of this color.</value>
        public byte K
        {
            get { return (byte)(this.value & 0xFF); }
        }
        /// <summary>
        /// Gets a value indicating whether this <see cref="CmykColor" /> is empty.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this color is empty; otherwise, <c>false</c>.
        /// </value>
        public bool IsEmpty
        {
            get { return !this.isNonEmptyColor; }
        }
        /// <summary>
        /// Converts the specified 8-bit CMYK values to a <see cref="CmykColor" />.
        /// </summary>
        /// <param name="cyan">The cyan component.</param>
        /// <param name="magenta">The magenta component.</param>
        /// <param name="yellow">The yellow component.</param>
        /// <param name="black">The black component.</param>
        /// <returns>The <see cref="CmykColor" /> this method creates.</returns>
        public static CmykColor FromCmyk(int cyan, int magenta, int yellow, int black)
        {
            // Each component is checked before packing, so an out-of-range value throws
            // ArgumentOutOfRangeException and no colour is built.
            CheckCmykValue(cyan, nameof(cyan));
            CheckCmykValue(magenta, nameof(magenta));
            CheckCmykValue(yellow, nameof(yellow));
            CheckCmykValue(black, nameof(black));
            return new CmykColor(PackCmyk(cyan, magenta, yellow, black));
        }
        /// <summary>
        /// Returns a hash code for this <see cref="CmykColor"/> structure.
        /// </summary>
        /// <returns>Returns an integer value that specifies the hash code for this <see cref="CmykColor"/>.</returns>
        public override int GetHashCode()
        {
            // The flag is mixed into the hash so that Empty (0 ^ 0) and FromCmyk(0, 0, 0, 0) (0 ^
            // 1) hash differently.
            return this.value.GetHashCode() ^ this.isNonEmptyColor.GetHashCode();
        }
        #endregion
        #region 'Internal API'
        private static void CheckCmykValue(int value, string paramName)
        {
            // Both limits are inclusive, so 0 and 255 are accepted.
            if (value < 0 || value > 255)
            {
                throw new ArgumentOutOfRangeException(paramName, value, "Value should be between 0 and 255");
            }
        }
        /// <summary>
        /// The values were checked to be 0..255 before this call, so each byte lands in its own
        /// slot without overlap.
        /// </summary>
        private static long PackCmyk(int cyan, int magenta, int yellow, int black)
        {
            // 0xFFFFFFFF is done just to be ready on the case that that value will be less 0
            //because we aren't able then to get unsigned int from algorithm
            return ((cyan << 24) | (magenta << 16) | (yellow << 8) | (black)) & 0xFFFFFFFFL;
        }
        /// <summary>
        /// Converts raw data to  4-bit CMYK colors
        /// </summary>
        /// <param name="colors">Input</param>
        /// <returns>Output</returns>
        public static CmykColor[] FromIntArray(int[] colors)
        {
            return CmykPalette.FromIntArray(colors);
        }
        /// <summary>
        /// Converts  4-bit CMYK colors data to colors of unknown bits per pixel
        /// </summary>
        /// <param name="colors">Input</param>
        /// <returns>Output</returns>
        public static Color[] ToColorArray(CmykColor[] colors)
        {
            return CmykPalette.ToColorArray(colors);
        }
        /// <summary>
        /// Converts CmykColors to rawdata
        /// </summary>
        /// <param name="colors">CMYK colors</param>
        /// <returns>CMYK colors</returns>
        /// <remarks>
        /// CmykColor does not lose any significant information during
        /// conversion. It seems like this method is used to convert icc
        /// colors to colors
        /// </remarks>
        public static int[] ToIntArray(CmykColor[] colors)
        {
            return CmykPalette.ToIntArray(colors);
        }
        /// <summary>
        /// Converts unpacked int to <see cref="CmykColor" />
        /// </summary>
        /// <param name="color">unpacked int value to convert</param>
        /// <returns><see cref="CmykColor" />color converted from unpackedInt</returns>
        public static CmykColor FromArgb(int color)
        {
            return CmykPalette.FromArgb(color);
        }
        /// <summary>
        /// Converts  CMYK4 <see cref="CmykColor" /> to <see cref="Color" /> ARGB
        /// </summary>
        /// <param name="color"><see cref="CmykColor" /> color to convert</param>
        /// <returns><see cref="Color" /> color converted from unpackedInt</returns>
        public static Color ToArgb(CmykColor color)
        {
            return CmykPalette.ToArgb(color);
        }
        public static Color[] ToArgb_interlaced4(CmykColor[] colors)
        {
            return CmykPalette.ToArgb_interlaced4(colors);
        }
        public static Color ToArgb_interlaced4(CmykColor color)
        {
            return CmykPalette.ToArgb_interlaced4(color);
        }
        /// <summary>
        /// Converts  4-bit CMYK colors data to colors of unknown bits per pixel
        /// </summary>
        /// <param name="colors">Input</param>
        /// <param name="decodeArray">decode array</param>
        /// <param name="profileStream">Icc profile stream</param>
        /// <returns>Output</returns>
        public static Color[] ToRgb(CmykColor[] colors, Stream decodeArray, Stream profileStream)
        {
            return CmykPalette.ToRgb(colors, decodeArray, profileStream);
        }
        public static Color ToRgb(CmykColor color, Stream decodeArray, Stream profileStream)
        {
            return CmykPalette.ToRgb(color, decodeArray, profileStream);
        }
        /// <summary>
        /// Returns the packed number with C in the high byte, not an ARGB value. Empty and
        /// FromCmyk(0, 0, 0, 0) both return 0 here, so only IsEmpty tells them apart.
        /// </summary>
        public long Value
        {
            get
            {
                return this.value;
            }
        }
        #endregion
    }
}
