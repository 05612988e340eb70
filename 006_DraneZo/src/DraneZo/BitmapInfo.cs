/*
 * Holds a raw pixel buffer with its width, height and byte layout, and checks on construction that
 * the buffer length equals width times height times 3 or 4 bytes. ToArgbPixels reads the buffer
 * without changing it and packs each pixel into one int. ConvertToBgra reorders the buffer in
 * place and records the new layout in m_format, so calls made after it see that layout.
 * ExportPixels copies the colour bytes into a caller-supplied array. Both of those methods return
 * a separate alpha plane of one byte per pixel for 32-bit layouts and null for 24-bit ones.
 */
using System;

namespace DraneZo
{
    /// <summary>
    /// Represents information about a bitmap.
    /// </summary>
    public class BitmapInfo
    {
        /// <summary>
        /// The constructor stores this array by reference, so the in-place rewrites done by
        /// ConvertToBgra also change the array the caller passed in.
        /// </summary>
        private byte[] m_pixelBytes;
        private int m_width;
        private int m_height;
        /// <summary>
        /// Tracks the current byte layout; ConvertToBgra updates it after reordering so that later
        /// calls read the bytes correctly.
        /// </summary>
        private PixelFormat m_format;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pixelBytes">Bitmap data bytes.</param>
        /// <param name="width">Bitmap width.</param>
        /// <param name="height">Bitmap height.</param>
        /// <param name="format">Bitmap pixel format.</param>
        public BitmapInfo(byte[] pixelBytes, int width, int height, PixelFormat format)
        {
            // Runs first, so a buffer of the wrong length throws before any field is assigned.
            Validate(pixelBytes, width, height, format);

            m_pixelBytes = pixelBytes;
            m_width = width;
            m_height = height;
            m_format = format;
        }

        public byte[] PixelBytes
        {
            get
            {
                return this.m_pixelBytes;
            }
        }

        public int Width
        {
            get
            {
                return this.m_width;
            }
        }

        public int Height
        {
            get
            {
                return this.m_height;
            }
        }

        public PixelFormat Format
        {
            get
            {
                return this.m_format;
            }
        }

        private void Validate(byte[] data, int width, int height, PixelFormat format)
        {
            // The expected length is width times height times bytes per pixel, so a 2 by 2 Rgb24
            // bitmap needs 12 bytes and a Bgra32 one needs 16. A format value outside the listed
            // cases skips the check.
            var pixCount = width * height;
            switch (format)
            {
                case PixelFormat.Bgr24:
                case PixelFormat.Rgb24:
                {
                    if (data.Length != pixCount * 3)
                    {
                        throw new ArgumentException(StringDecoder2.GetString(1581166973));
                    }
                    break;
                }
                case PixelFormat.Argb32:
                case PixelFormat.Rgba32:
                case PixelFormat.Bgra32:
                {
                    if (data.Length != pixCount * 4)
                    {
                        throw new ArgumentException(StringDecoder2.GetString(1581167047));
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Packs each pixel as alpha, red, green, blue from the high byte to the low one. A format
        /// value not listed below leaves the result null.
        /// </summary>
        internal int[] ToArgbPixels()
        {
            int[] pixels = null;

            switch (m_format)
            {
                case PixelFormat.Bgr24:
                {
                    pixels = GetPixInt_Bgr24();
                    break;
                }
                case PixelFormat.Rgb24:
                {
                    pixels = GetPixInt_Rgb24();
                    break;
                }
                case PixelFormat.Argb32:
                {
                    pixels = GetPixInt_Argb32();
                    break;
                }
                case PixelFormat.Rgba32:
                {
                    pixels = GetPixInt_Rgba32();
                    break;
                }
                case PixelFormat.Bgra32:
                {
                    pixels = GetPixInt_Bgra32();
                    break;
                }
            }

            return pixels;
        }

        private int[] GetPixInt_Bgra32()
        {
            int[] pixels = new int[m_width * m_height];
            int j = 0;
            for (var i = 0; i < m_pixelBytes.Length; i += 4)
            {
                // Shifting an alpha of 128 or more left by 24 sets the sign bit, so such pixels
                // come out as negative ints with the intended bit pattern.
                var a = m_pixelBytes[i + 3];
                var r = m_pixelBytes[i + 2];
                var g = m_pixelBytes[i + 1];
                var b = m_pixelBytes[i];
                pixels[j++] = (a << 24) | (r << 16) | (g << 8) | b;
            }

            return pixels;
        }

        private int[] GetPixInt_Rgba32()
        {
            int[] pixels = new int[m_width * m_height];
            int j = 0;
            for (var i = 0; i < m_pixelBytes.Length; i += 4)
            {
                var a = m_pixelBytes[i + 3];
                var r = m_pixelBytes[i];
                var g = m_pixelBytes[i + 1];
                var b = m_pixelBytes[i + 2];
                pixels[j++] = (a << 24) | (r << 16) | (g << 8) | b;
            }

            return pixels;
        }

        private int[] GetPixInt_Argb32()
        {
            int[] pixels = new int[m_width * m_height];
            int j = 0;
            var i = 0;
            while (i < m_pixelBytes.Length)
            {
                byte a = m_pixelBytes[i++];
                byte r = m_pixelBytes[i++];
                byte g = m_pixelBytes[i++];
                byte b = m_pixelBytes[i++];
                pixels[j++] = (a << 24) | (r << 16) | (g << 8) | b;
            }

            return pixels;
        }

        private int[] GetPixInt_Bgr24()
        {
            int[] pixels = new int[m_width * m_height];
            int j = 0;
            for (var i = 0; i < m_pixelBytes.Length; i += 3)
            {
                var r = m_pixelBytes[i + 2];
                var g = m_pixelBytes[i + 1];
                var b = m_pixelBytes[i];
                // 24-bit input has no alpha, so each pixel is made fully opaque; bytes 10, 20, 30
                // in B, G, R order give 0xFF1E140A.
                pixels[j++] = (unchecked((int) 0xFF000000)) | (r << 16) | (g << 8) | b;
            }

            return pixels;
        }

        private int[] GetPixInt_Rgb24()
        {
            int[] pixels = new int[m_width * m_height];
            int j = 0;
            var i = 0;
            while (i < m_pixelBytes.Length)
            {
                byte r = m_pixelBytes[i++];
                byte g = m_pixelBytes[i++];
                byte b = m_pixelBytes[i++];
                pixels[j++] = (unchecked((int) 0xFF000000)) | (r << 16) | (g << 8) | b;
            }

            return pixels;
        }

        internal byte[] ConvertToBgra()
        {
            byte[] extracted = null;

            switch (m_format)
            {
                case PixelFormat.Rgb24:
                {
                    ReverseRed(m_pixelBytes);
                    // Rgb24 becomes Bgr24 rather than a 32-bit layout, so no alpha channel is
                    // added.
                    m_format = PixelFormat.Bgr24;
                    break;
                }
                case PixelFormat.Argb32:
                {
                    extracted = ReverseAlphaB(m_pixelBytes);
                    // Updating the format means a second call takes the Bgra32 branch and only
                    // reads alpha, instead of swapping the bytes back.
                    m_format = PixelFormat.Bgra32;
                    break;
                }
                case PixelFormat.Rgba32:
                {
                    extracted = ReverseRedAlphaB(m_pixelBytes);
                    m_format = PixelFormat.Bgra32;
                    break;
                }
                case PixelFormat.Bgra32:
                {
                    extracted = GetAlpha(m_pixelBytes);
                    break;
                }
            }

            return extracted;
        }

        /// <summary>
        /// Writes three colour bytes per pixel into dest in red, green, blue order for every
        /// format. It returns the alpha plane for 32-bit formats and null otherwise, and dest must
        /// hold at least width times height times 3 bytes.
        /// </summary>
        internal byte[] ExportPixels(byte[] dest)
        {
            byte[] extracted = null;

            switch (m_format)
            {
                case PixelFormat.Rgb24:
                {
                    // The loop runs over the pixel buffer length, so bytes of dest beyond it are
                    // left untouched.
                    CopyBuffer3(dest);
                    break;
                }
                case PixelFormat.Bgr24:
                {
                    CopyReversed24(dest);
                    break;
                }
                case PixelFormat.Argb32:
                {
                    extracted = ExtractAlpha32_ARGB(dest);
                    break;
                }
                case PixelFormat.Rgba32:
                {
                    extracted = ExtractAlpha32_RGBA(dest);
                    break;
                }
                case PixelFormat.Bgra32:
                {
                    extracted = ExtractAlpha32_BGRA(dest);
                    break;
                }
            }

            return extracted;
        }

        private void CopyBuffer3(byte[] dest)
        {
            for (var i = 0; i < this.m_pixelBytes.Length; ++i)
            {
                dest[i] = this.m_pixelBytes[i];
            }
        }

        /// <summary>
        /// Swaps the first and third byte of each triple while copying, turning B, G, R into R, G,
        /// B.
        /// </summary>
        private void CopyReversed24(byte[] dest)
        {
            var j = 0;
            for (var i = 0; i < m_pixelBytes.Length; i += 3)
            {
                dest[j++] = m_pixelBytes[i + 2];
                dest[j++] = m_pixelBytes[i + 1];
                dest[j++] = m_pixelBytes[i];
            }
        }

        /// <summary>
        /// Swaps bytes 0 and 2 of each triple inside the given array itself.
        /// </summary>
        private void ReverseRed(byte[] dest)
        {
            for (var i = 0; i < dest.Length; i += 3)
            {
                var tmp = dest[i];
                dest[i] = dest[i + 2];
                dest[i + 2] = tmp;
            }
        }

        /// <summary>
        /// Source bytes come in A, R, G, B order, so the first of each four goes to the alpha plane
        /// and the next three go to dest. For example, 9, 1, 2, 3 yields alpha 9 and dest 1, 2, 3.
        /// </summary>
        private byte[] ExtractAlpha32_ARGB(byte[] dest)
        {
            byte[] extracted = new byte[m_width * m_height];
            var j = 0;
            var k = 0;
            var i = 0;
            while (i < m_pixelBytes.Length)
            {
                extracted[k++] = m_pixelBytes[i++];
                dest[j++] = m_pixelBytes[i++];
                dest[j++] = m_pixelBytes[i++];
                dest[j++] = m_pixelBytes[i++];
            }

            return extracted;
        }

        /// <summary>
        /// The fourth byte of each group is alpha, and the first three are already red, green,
        /// blue, so they are copied unchanged.
        /// </summary>
        private byte[] ExtractAlpha32_RGBA(byte[] dest)
        {
            byte[] extracted = new byte[m_width * m_height];
            var j = 0;
            var k = 0;
            var i = 0;
            while (i < m_pixelBytes.Length)
            {
                dest[j++] = m_pixelBytes[i++];
                dest[j++] = m_pixelBytes[i++];
                dest[j++] = m_pixelBytes[i++];
                extracted[k++] = m_pixelBytes[i++];
            }

            return extracted;
        }

        /// <summary>
        /// Blue and red trade places on output, and i / 4 is the pixel index, which keeps the alpha
        /// plane aligned with dest without a separate counter.
        /// </summary>
        private byte[] ExtractAlpha32_BGRA(byte[] dest)
        {
            byte[] extracted = new byte[m_width * m_height];
            var j = 0;
            for (var i = 0; i < m_pixelBytes.Length; i += 4)
            {
                dest[j++] = m_pixelBytes[i + 2];
                dest[j++] = m_pixelBytes[i + 1];
                dest[j++] = m_pixelBytes[i];
                extracted[i / 4] = m_pixelBytes[i + 3];
            }

            return extracted;
        }

        /// <summary>
        /// Reverses all four bytes of each pixel in place, so A, R, G, B of 1, 2, 3, 4 becomes 4,
        /// 3, 2, 1 in B, G, R, A order. The original alpha is also copied to the returned plane.
        /// </summary>
        private byte[] ReverseAlphaB(byte[] pixelBytes)
        {
            byte[] extracted = new byte[m_width * m_height];
            var j = 0;
            for (var i = 0; i < pixelBytes.Length; i += 4)
            {
                var a = pixelBytes[i];
                var r = pixelBytes[i + 1];
                var g = pixelBytes[i + 2];
                var b = pixelBytes[i + 3];
                pixelBytes[i] = b;
                pixelBytes[i + 1] = g;
                pixelBytes[i + 2] = r;
                pixelBytes[i + 3] = a;
                extracted[j++] = a;
            }

            return extracted;
        }

        /// <summary>
        /// Only red and blue trade places, because alpha already sits at byte 3 in both layouts and
        /// is simply copied out.
        /// </summary>
        private byte[] ReverseRedAlphaB(byte[] pixelBytes)
        {
            byte[] extracted = new byte[m_width * m_height];
            var j = 0;
            for (var i = 0; i < pixelBytes.Length; i += 4)
            {
                var r = pixelBytes[i];
                var b = pixelBytes[i + 2];
                pixelBytes[i] = b;
                pixelBytes[i + 2] = r;
                extracted[j++] = pixelBytes[i + 3];
            }

            return extracted;
        }

        private byte[] GetAlpha(byte[] source)
        {
            byte[] extracted = new byte[m_width * m_height];
            var j = 0;
            // Starting at index 3 with a stride of 4 visits the alpha byte of each Bgra32 pixel.
            for (var i = 3; i < source.Length; i += 4)
            {
                extracted[j] = source[i];
                j++;
            }

            return extracted;
        }

        /// <summary>
        /// Each name gives the byte order of one pixel in memory, first byte first, as the
        /// conversion loops read it. The number is bits per pixel, which Validate enforces as 3 or
        /// 4 bytes.
        /// </summary>
        public enum PixelFormat
        {
            Rgb24 = 0,
            Bgr24 = 1,
            Rgba32 = 2,
            Argb32 = 3,
            Bgra32 = 4
        }
    }
}
