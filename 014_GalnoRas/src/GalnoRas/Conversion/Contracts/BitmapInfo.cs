/*
 * Value object describing a raw bitmap by pixel format, height, width and pixel bytes, with
 * equality taken from those four components. The stored array is the caller's own reference, so
 * changes to it show through PixelBytes. PixelFormat is an Enumeration with five named layouts,
 * each holding an id and a description.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace GalnoRas.Conversion.Contracts
{
    public class BitmapInfo : ValueObject
    {
        private readonly PixelFormat format;
        private readonly int height;
        private readonly int width;
        private readonly byte[] pixelBytes;

        private BitmapInfo(PixelFormat format, int height, int width, byte[] pixelBytes)
        {
            this.format = format;
            this.height = height;
            this.width = width;
            this.pixelBytes = pixelBytes;
        }

        public PixelFormat Format => format;
        public int Height => height;
        public int Width => width;
        public byte[] PixelBytes => pixelBytes;

        protected override IEnumerable<object> GetEqualityComponents()
        {
            return new object[] { Format, Height, Width, PixelBytes };
        }

        /// <summary>
        /// Create takes width before height, but the private constructor takes height first.
        /// Swapping the arguments in either call silently swaps the dimensions.
        /// </summary>
        public static BitmapInfo Create(byte[] pixelBytes, int width, int height, PixelFormat format)
        {
            return new BitmapInfo(format, height, width, pixelBytes);
        }

        [Serializable]
        public class PixelFormat : Enumeration
        {
            [DebuggerNonUserCode]
            public PixelFormat() { }

            /// <summary>
            /// Each named format passes its id and a readable description to Enumeration; the
            /// public parameterless constructor sets neither.
            /// </summary>
            private PixelFormat(string id, string value) : base(id, value) { }
            public static readonly PixelFormat Rgb24 = new PixelFormat("Rgb24", "RGB, 24 bpp, 8 bits per sample");
            public static readonly PixelFormat Bgr24 = new PixelFormat("Bgr24", "BGR, 24 bpp, 8 bits per sample");
            public static readonly PixelFormat Rgba32 = new PixelFormat("Rgba32", "RGBA, 32 bpp, 8 bits per sample");
            public static readonly PixelFormat Argb32 = new PixelFormat("Argb32", "ARGB, 32 bpp, 8 bits per sample");
            public static readonly PixelFormat Bgra32 = new PixelFormat("Bgra32", "BGRA, 32 bpp, 8 bits per sample");
        }
    }
}
