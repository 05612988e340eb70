/*
 * Packs cyan, magenta, yellow and black bytes into the low 32 bits of a long, with C in the
 * highest byte and K in the lowest, plus a flag that tells a created color from the default one.
 * FromCmyk is the only path that sets the flag. Conversions to and from ARGB, including the
 * variants that take ICC profile streams, are passed straight to ArgbConverter.
 */
using System;
using DraneZo;
using System.IO;

#pragma warning disable CA1062 // Проверить открытые аргументы метода.

namespace Aspose.Presentation.Graphics.Visual
{
    [Serializable]
    internal struct CmykColor
    {
        /// <summary>
        /// Holds the default struct value: value 0 and flag false, the same as new CmykColor().
        /// </summary>
        static readonly CmykColor nullColor;
            
        readonly bool isNonEmptyColor;
        readonly long value;

        static CmykColor()
        {
            nullColor = new CmykColor();
        }

        /// <summary>
        /// Sets the flag, so FromCmyk(0,0,0,0) has the same value as Empty() but does not report
        /// IsEmpty.
        /// </summary>
        CmykColor(long value)
        {
            this.value = value;

            isNonEmptyColor = true;
        }

        public static CmykColor Empty()
        {
            return nullColor;
        }

        public byte GetC()
        {
            // FromCmyk(255,128,0,10) packs to 0xFF80000A, which reads back as C 255, M 128, Y 0
            // and K 10.
            return (byte)((value >> 24) & 0xFF);
        }

        public byte GetM()
        {
            return (byte)((value >> 16) & 0xFF);
        }

        public byte GetY()
        {
            return (byte)((value >> 8) & 0xFF);
        }

        public byte GetK()
        {
            return (byte)(value & 0xFF);
        }

        public bool IsEmpty()
        {
            return !isNonEmptyColor;
        }

        /// <summary>
        /// Checks every channel before packing, so out-of-range input never reaches MakeArgb.
        /// </summary>
        public static CmykColor FromCmyk(int c, int m, int y, int k)
        {
            CheckByte(c, "c");
            CheckByte(m, "m");
            CheckByte(y, "y");
            CheckByte(k, "k");

            return new CmykColor(MakeArgb(c, m, y, k));
        }

        public override int GetHashCode()
        {
            // Folding in the flag keeps Empty() and a zero-valued created color from hashing
            // alike.
            return value.GetHashCode() ^ isNonEmptyColor.GetHashCode();
        }

        static void CheckByte(int value, string name)
        {
            // Accepts 0 to 255 inclusive and names the bad argument in the exception.
            if (value < byte.MinValue || value > byte.MaxValue)
                throw new ArgumentOutOfRangeException(name);
        }

        static long MakeArgb(int c, int m, int y, int k)
        {
            // When c is 128 or more, c << 24 makes the int negative. The int widens to long with
            // its sign, and the mask clears the upper 32 bits, so the stored value stays positive.
            return ((c << 24) | (m << 16) | (y << 8) | k) & 0xffffffffL;
        }

        public static CmykColor[] FromArgbCollection(int[] colors)
        {
            return ArgbConverter.ToCmyk(colors);
        }

        public static Color[] ToArgbCollection(CmykColor[] colors)
        {
            return ArgbConverter.ToArgb(colors);
        }

        public static int[] ToArgbValues(CmykColor[] colors)
        {
            return ArgbConverter.ToArgbValues(colors);
        }

        public static CmykColor FromArgb(int colors)
        {
            return ArgbConverter.ToCmyk(colors);
        }

        public static Color ToArgb(CmykColor colors)
        {
            return ArgbConverter.ToArgb(colors);
        }

        /// <summary>
        /// Goes through ArgbConverter.ToArgb2, not ToArgb, which the array form of ToArgbCollection
        /// uses.
        /// </summary>
        public static Color[] ToArgb(CmykColor[] cmyk)
        {
            return ArgbConverter.ToArgb2(cmyk);
        }

        public static Color ToArgb2(CmykColor cmyk)
        {
            return ArgbConverter.ToArgb2(cmyk);
        }

        /// <summary>
        /// Passes the CMYK and RGB ICC profile streams on unchanged.
        /// </summary>
        public static Color[] ToArgbCollection(CmykColor[] cmyk, Stream IccCmykStm, Stream IccRgbStm)
        {
            return ArgbConverter.ToArgb(cmyk, IccCmykStm, IccRgbStm);
        }

        public static Color ToArgb(CmykColor cmyk, Stream IccCmykStm, Stream IccRgbStm)
        {
            return ArgbConverter.ToArgb(cmyk, IccCmykStm, IccRgbStm);
        }
        
        /// <summary>
        /// Returns the packed channels in the layout MakeArgb builds.
        /// </summary>
        public long BufferedValue()
        {
            return value;
        }
    }
}
