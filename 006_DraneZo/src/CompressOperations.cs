/*
 * Groups several independent pieces: two ways to blur or filter GDI+ bitmaps, byte-array splitting
 * and whole-stream reading, a lazily loaded lookup table read from an embedded resource, and nodes
 * and operators that plug into the surrounding document and interpreter classes through overrides.
 * Both image routines unpack 32-bit pixels into per-channel arrays or a raw byte buffer, sum
 * weighted neighbours, and write the results into a new bitmap, so the input image is never
 * written to. PayloadNode2 holds either a raw byte payload or an element array, and each of its
 * copy methods branches on which one is present. Its recursive layout copy passes two maps through
 * every call so that references to nodes still being copied can be patched at the end. The lookup
 * table and the singleton are static state shared by all callers, and the table is built under a
 * lock on first use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Creates its single instance when the type is initialized, and GetInstance returns that same
/// object on every call, so all callers share one factory.
/// </summary>
internal sealed class SingletonHolder4 : ValueWrapperFactory<KeyTuple>
{
    private static readonly SingletonHolder4 instance = new SingletonHolder4();

    internal static SingletonHolder4 GetInstance()
    {
        return instance;
    }
}

[ComVisible(true)]
[ScopeAttribute(ElementKind.Internal)]
internal sealed partial class ExportException : ApplicationException
{
    /// <summary>
    /// Each factory builds a new exception with a message from StringDecoder2. The exception is
    /// returned, not thrown, so the caller must throw it.
    /// </summary>
    internal static ExportException CreateFailure()
    {
        return new ExportException(StringDecoder2.GetString(1580269499));
    }

    internal static ExportException CreateUnsupported()
    {
        return new ExportException(StringDecoder2.GetString(1580269130));
    }

    /// <summary>
    /// Inserts the node's name into the decoded format string.
    /// </summary>
    internal static ExportException FromValue(TreeNode18 node)
    {
        return new ExportException(string.Format(StringDecoder2.GetString(1580269165), node.GetNodeName()));
    }
}

/// <summary>
/// Gaussian blur
/// </summary>
internal sealed class SeparableBlurFilter
{
    /// <summary>
    /// kernelSum is the total of all kernel weights. Each output channel is its weighted sum
    /// divided by this total, which keeps results in 0..255.
    /// </summary>
    int kernelSum;
    /// <summary>
    /// multiplyTable[t, c] caches kernel[t] * c for every channel value c from 0 to 255, so the
    /// passes look products up instead of multiplying.
    /// </summary>
    int[,] multiplyTable;
    float radius;
    BlurMode mode;
    int[] kernel;

    /// <summary>
    /// Creates the filter and builds its kernel
    /// </summary>
    /// <param name="gaussianStrength">Kernel radius</param>
    /// <param name="selectedArea">Blur mode</param>
    public SeparableBlurFilter(float gaussianStrength, BlurMode selectedArea)
    {
        // The kernel depends on radius, so BuildKernel must run after radius is set. SetRadius
        // keeps the same order.
        this.radius = gaussianStrength;
        this.mode = selectedArea;
        this.BuildKernel();
    }

    /// <summary>
    /// Filter Matrix
    /// </summary>
    void BuildKernel()
    {
        // Weights fall off as a squared triangle: the tap at distance d from the centre gets
        // (radius - d + 1)^2. For radius 2 the kernel is 1, 4, 9, 4, 1 and kernelSum is 19.
        int sumarray, xx, u, value;
        this.kernelSum = 0;
        // radius*2+1 taps cover the centre plus radius neighbours on each side.
        int arrayLength = (int)(this.radius * 2 + 1);
        this.kernel = new int[arrayLength];
        this.multiplyTable = new int[arrayLength, 256];

        // Each iteration fills one symmetric pair of taps, u to the left of centre and lastIndex
        // to the right, together with both of their product rows.
        for (xx = 1; xx <= this.radius; xx++)
        {
            u = (int)(this.radius - xx);
            int lastIndex = (int)(this.radius + xx);
            // calculating weights for points to right and left of center point
            this.kernel[u] = value = (u + 1) * (u + 1);
            this.kernel[lastIndex] = value;

            // summing individual weights
            this.kernelSum += this.kernel[lastIndex] + this.kernel[u];
            for (sumarray = 0; sumarray < 256; sumarray++)
            {
                this.multiplyTable[u, sumarray] = value = this.kernel[lastIndex] * sumarray;
                this.multiplyTable[lastIndex, sumarray] = value;
            }
        }

        // The centre tap is set after the loop because the loop only covers offsets 1..radius.
        // With radius 0 the loop is skipped, the kernel is the single weight 1, and the output
        // equals the input.
        this.kernel[(int)this.radius] = (int)((this.radius + 1) * (this.radius + 1));
        this.kernelSum += this.kernel[(int)this.radius];

        for (u = 0; u < 256; u++)
        {
            this.multiplyTable[(int)this.radius, u] = this.kernel[(int)this.radius] * u;
        }
    }
    /// <summary>
    /// Type of filter
    /// </summary>
    public BlurMode GetMode()
    {
        return this.mode;
    }

    /// <summary>
    /// Type of filter value
    /// </summary>
    public void SetMode(BlurMode value)
    {
        this.mode = value;
    }
    /// <summary>
    /// Kernel radius
    /// </summary>
    public int GetRadius()
    {
        return (int)this.radius;
    }

    /// <summary>
    /// Kernel radius
    /// </summary>
    public void SetRadius(int value)
    {
        // Rebuilding keeps the kernel length and multiplyTable in step with the new radius that
        // the passes index by. The mode is left unchanged.
        this.radius = value;
        this.BuildKernel();
    }
    /// <summary>
    /// Process Image with filter
    /// </summary>
    /// <param name="sourceImage">Source Image</param>
    /// <returns>Destination Image</returns>
    public Bitmap ApplyBlur(Image sourceImage)
    {
        // Works on a copy of sourceImage and returns a new bitmap of the same size. Horizontal
        // mode skips the first pass (neighbours within a row). Vertical mode runs only that pass
        // and returns early. Any other mode runs the first pass into the pass arrays and then the
        // second pass (neighbours within a column) over those arrays.
        int v, x, r, t, z;
        using (BitmapPixelBuffer source = new BitmapPixelBuffer(new Bitmap(sourceImage)))
        {

            using (BitmapPixelBuffer target = new BitmapPixelBuffer(new Bitmap(sourceImage.Width, sourceImage.Height)))
            {
                // rgbdataSize counts pixels, not bytes, and each channel array holds one int per
                // pixel.
                int rgbdataSize = source.GetWidth() * source.GetHeight();
                int[] srcA = new int[rgbdataSize];
                int[] passA = new int[rgbdataSize];
                int[] srcR = new int[rgbdataSize];
                int[] passR = new int[rgbdataSize];
                int[] srcG = new int[rgbdataSize];
                int[] passG = new int[rgbdataSize];
                int[] srcB = new int[rgbdataSize];
                int[] passB = new int[rgbdataSize];

                int randIndex;

                // randIndex walks the pixel bytes four at a time: the loop header adds one and the
                // three pre-increments add three. Pixel z therefore reads bytes 4z to 4z+3 into
                // srcA, srcR, srcG and srcB in that order.
                for (z = 0, randIndex = 0; z < rgbdataSize; z++, randIndex++)
                {
                    srcA[z] = source.GetPixelBytes()[randIndex];
                    srcR[z] = source.GetPixelBytes()[++randIndex];
                    srcG[z] = source.GetPixelBytes()[++randIndex];
                    srcB[z] = source.GetPixelBytes()[++randIndex];
                }

                // index is the write position in the target bytes. pos2 is the offset of the first
                // pixel in the row that x belongs to.
                int index = 0;
                int pos2 = 0;
                // vertical pass

                if (this.mode != BlurMode.Horizontal)
                {
                    // x runs over all pixels in row-major order, and pos2 moves to the next row
                    // start whenever x reaches a multiple of the width.
                    for (x = 0; x < rgbdataSize; x++)
                    {
                        if (x > 0 && x % source.GetWidth() == 0)
                            pos2 += source.GetWidth();
                        int sumR = 0;
                        int sumG = 0;
                        int sumB = 0;
                        int sumA = 0;
                        // The window starts radius pixels before x, and taps outside the row are
                        // clamped to its first or last pixel, so edges repeat instead of reaching
                        // into the neighbouring row. For width 4, radius 1 and x = 4, the taps
                        // read pixels 4, 4 and 5.
                        int startPixel = x - (int)this.radius;

                        for (t = 0; t < this.kernel.Length; t++)
                        {
                            if (startPixel < pos2)
                                r = pos2;
                            else if (startPixel > pos2 + source.GetWidth() - 1)
                                r = pos2 + source.GetWidth() - 1;
                            else
                                r = startPixel;

                            sumA += this.multiplyTable[t, srcA[r]];
                            sumR += this.multiplyTable[t, srcR[r]];
                            sumG += this.multiplyTable[t, srcG[r]];
                            sumB += this.multiplyTable[t, srcB[r]];

                            startPixel++;
                        }
                        // Results always go into the pass arrays for the second pass. In Vertical
                        // mode they are also written straight to the target.
                        passA[x] = sumA / this.kernelSum;
                        passR[x] = sumR / this.kernelSum;
                        passG[x] = sumG / this.kernelSum;
                        passB[x] = sumB / this.kernelSum;

                        // Single pass for vertical filter
                        if (this.mode == BlurMode.Vertical)
                        {
                            target.GetPixelBytes()[index] = (byte)(sumA / this.kernelSum);
                            target.GetPixelBytes()[++index] = (byte)(sumR / this.kernelSum);
                            target.GetPixelBytes()[++index] = (byte)(sumG / this.kernelSum);
                            target.GetPixelBytes()[++index] = (byte)(sumB / this.kernelSum);
                            ++index;
                        }
                    }
                }
                // single pass for vertical filter
                if (this.mode == BlurMode.Vertical)
                    return target.CommitToBitmap();
                // index restarts at 0 because the second pass rewrites the target from the first
                // pixel onward.
                index = 0;

                // horizontal pass
                for (v = 0; v < source.GetHeight(); v++)
                {
                    // For output row v the window covers rows v - radius to v + radius. pos2 is
                    // the offset of row v - radius and may be negative; startPixel then moves down
                    // one row per tap.
                    int startHeight = v - (int)this.radius;
                    pos2 = startHeight * source.GetWidth();

                    for (r = 0; r < source.GetWidth(); r++)
                    {
                        int sumR = 0;
                        int sumG = 0;
                        int sumB = 0;
                        int sumA = 0;
                        int startPixel = pos2 + r;

                        int startWidth = startHeight;
                        for (t = 0; t < this.kernel.Length; t++)
                        {
                            if (this.mode == BlurMode.Horizontal)
                            {
                                // Rows above the image clamp to row 0 (index r) and rows below
                                // clamp to the last row (rgbdataSize - width + r). For width 4,
                                // height 3 and radius 1, the pixel at row 2, column 1 reads
                                // indices 5, 9 and 9.
                                if (startWidth < 0)
                                    z = r;
                                else if (startWidth > source.GetHeight() - 1)
                                    z = rgbdataSize - (source.GetWidth() - r);
                                else
                                    z = startPixel;
                                sumA += this.multiplyTable[t, srcA[z]];
                                sumR += this.multiplyTable[t, srcR[z]];
                                sumG += this.multiplyTable[t, srcG[z]];
                                sumB += this.multiplyTable[t, srcB[z]];
                            }
                            else
                            {
                                // Uses the same clamping but reads the first-pass results, so the
                                // two passes together blur in both directions.
                                if (startWidth < 0)
                                    z = r;
                                else if (startWidth > source.GetHeight() - 1)
                                    z = rgbdataSize - (source.GetWidth() - r);
                                else
                                    z = startPixel;
                                sumA += this.multiplyTable[t, passA[z]];
                                sumR += this.multiplyTable[t, passR[z]];
                                sumG += this.multiplyTable[t, passG[z]];
                                sumB += this.multiplyTable[t, passB[z]];
                            }
                            startPixel += source.GetWidth();
                            startWidth++;
                        }
                        // Writes four bytes per pixel. The first three come from the averaged A, R
                        // and G sums, and the fourth is set to 255.
                        target.GetPixelBytes()[index] = (byte)(sumA / this.kernelSum);
                        target.GetPixelBytes()[++index] = (byte)(sumR / this.kernelSum);
                        target.GetPixelBytes()[++index] = (byte)(sumG / this.kernelSum);
                        target.GetPixelBytes()[++index] = 255;
                        ++index;
                    }
                }

                return target.CommitToBitmap();
            }
        }
    }
}

/// <summary>
/// Holds an angle and a distance, both set once in the constructor.
/// </summary>
internal sealed class GridPosition
{
    int angle;
    int distance;

    /// <summary>
    /// Angle/Distance
    /// </summary>
    /// <param name="angle">Angle</param>
    /// <param name="distance">Distance</param>
    public GridPosition(int angle, int distance)
    {
        this.angle = angle;
        this.distance = distance;
    }
}
/// <summary>
/// Blur
/// </summary>
internal sealed class ConvolutionFilter2
{
    /// <summary>
    /// Helper function to create Gaussian background
    /// </summary>
    /// <param name="size">Background size </param>
    /// <param name="sigma">Size of shading - bigger no. smoother shading </param>
    /// <returns>Returns the created Gaussian blur</returns>
    public static double[,] CreateGaussianKernel(int size, double sigma)
    {
        // Fills a size by size grid with exp(-(x^2 + y^2) / (2 sigma^2)) around the centre. With
        // an odd size such as 5, kernelRadius is 2 and offsets -2..2 map to indices 0..4.
        int i, j, z;
        double[,] matr = new double[size, size];

        double sumTotal = 0;
        int kernelRadius = size / 2;
        double sum2 = 0.0;

        double sigma22 = 1 / (2 * Math.PI * Math.Pow(sigma, 2));
        for (j = -kernelRadius; j <= kernelRadius; j++)
            for (z = -kernelRadius; z <= kernelRadius; z++)
            {
                sum2 = ((z * z) + (j * j)) / (2 * (sigma * sigma));
                matr[j + kernelRadius, z + kernelRadius] = sigma22 * Math.Exp(-sum2);
                sumTotal += matr[j + kernelRadius, z + kernelRadius];
            }

        // Dividing every cell by sumTotal makes the weights sum to 1, which cancels the sigma22
        // factor. A flat colour area therefore keeps its value, apart from any factor and bias
        // applied later.
        for (i = 0; i < size; i++)
            for (z = 0; z < size; z++)
                matr[i, z] = matr[i, z] * (1 / sumTotal);
        return matr;
    }

    /// <summary>
    /// Helper function to sharpen an image
    /// </summary>
    /// <param name="original">Original image </param>
    /// <param name="expFilter">Gaussian blurred version of original </param>
    /// <param name="alphaFactor">alpha factor </param>
    /// <param name="factor">factor </param>
    /// <param name="bias">bias </param>
    /// <returns>Sharpened image </returns>
    public static Bitmap ApplyConvolution(Bitmap original, double[,] expFilter, float alphaFactor, double factor, int bias)
    {
        // Convolves every interior pixel of original with expFilter. Each weighted sum is scaled
        // by factor, has bias added and is clamped to 0..255; the fourth byte is then also
        // multiplied by alphaFactor. original is only read, and the result is a new bitmap of the
        // same size.
        double blue;
        double colorAlpha;
        double green;
        double red;
        int filterOffset;
        // Locking in Format32bppArgb gives four bytes per pixel whatever the bitmap's own format,
        // so the offset arithmetic below can assume 4-byte pixels.
        BitmapData bitmapData = original.LockBits(new Rectangle(0, 0, original.Width, original.Height),
                                                                  ImageLockMode.ReadOnly,
                                                                  PixelFormat.Format32bppArgb);
        int calcOffset;
        int index;
        byte[] pixelBuffer = new byte[bitmapData.Stride * bitmapData.Height];
        byte[] resultBuffer = new byte[bitmapData.Stride * bitmapData.Height];

        Marshal.Copy(bitmapData.Scan0, pixelBuffer, 0, pixelBuffer.Length);

        // The bits are unlocked right after the copy, and all later reads use pixelBuffer.
        original.UnlockBits(bitmapData);

        green = 0;
        red = 0;
        blue = 0;
        colorAlpha = 0;

        // Only GetLength(1) is read, so the filter is treated as square. filterOffset is its half
        // width, for example 1 for a 3 by 3 filter.
        int exFrows = expFilter.GetLength(1);

        filterOffset = (exFrows - 1) / 2;
        int byteOffset = 0;

        calcOffset = 0;
        // Only pixels at least filterOffset from every edge are computed, so the whole window
        // stays inside the buffer. Border pixels keep the zero bytes resultBuffer was created
        // with. For a 10 by 10 image and a 3 by 3 filter, rows and columns 1 to 8 are filled.
        for (int offsetY = filterOffset;
                offsetY < original.Height - filterOffset;
                offsetY++)
        {
            for (int offsetX = filterOffset;
                offsetX < original.Width - filterOffset;
                offsetX++)
            {
                green = 0;
                red = 0;
                blue = 0;
                colorAlpha = 0;

                // byteOffset addresses the pixel through the stride, which may include padding
                // beyond width * 4.
                byteOffset = offsetY * bitmapData.Stride + offsetX * 4;

                for (int filterY = -filterOffset;
                    filterY <= filterOffset; filterY++)
                {
                    for (int filterX = -filterOffset;
                        filterX <= filterOffset; filterX++)
                    {
                        // calcOffset moves filterX pixels sideways and filterY rows up or down
                        // from the centre pixel.
                        calcOffset = byteOffset +
                            (filterX * 4) + (filterY * bitmapData.Stride);

                        red += (pixelBuffer[calcOffset] *
                                expFilter[filterY + filterOffset, filterX + filterOffset]);

                        green += (pixelBuffer[calcOffset + 1] *
                                expFilter[filterY + filterOffset, filterX + filterOffset]);
                        blue += (pixelBuffer[calcOffset + 2] *
                                expFilter[filterY + filterOffset, filterX + filterOffset]);
                        colorAlpha += (pixelBuffer[calcOffset + 3] *
                                expFilter[filterY + filterOffset, filterX + filterOffset]);
                    }
                }

                // With factor 1 and bias 0 the output is the plain weighted average.
                red = factor * red + bias;

                green = factor * green + bias;

                blue = factor * blue + bias;

                colorAlpha = factor * colorAlpha + bias;

                red = (red > 255 ? 255 : (red < 0 ? 0 : red));

                green = (green > 255 ? 255 : (green < 0 ? 0 : green));

                blue = (blue > 255 ? 255 : (blue < 0 ? 0 : blue));

                colorAlpha = (colorAlpha > 255 ? 255 : (colorAlpha < 0 ? 0 : colorAlpha));

                resultBuffer[byteOffset] = (byte)(red);

                resultBuffer[byteOffset + 1] = (byte)(green);

                resultBuffer[byteOffset + 2] = (byte)(blue);

                // alphaFactor scales the fourth byte after clamping. For example, 255 * 0.5
                // becomes 127 through the byte cast.
                resultBuffer[byteOffset + 3] = (byte)(colorAlpha * alphaFactor);
            }
        }
        // resultBuffer uses the source stride, and the new bitmap has the same size and is locked
        // in the same pixel format before the copy.
        Bitmap result = new Bitmap(original.Width, original.Height);

        BitmapData resultData = result.LockBits(new Rectangle(0, 0,
                                      result.Width, result.Height),
                                      ImageLockMode.WriteOnly,
                                      PixelFormat.Format32bppArgb);

        Marshal.Copy(resultBuffer, 0, resultData.Scan0, resultBuffer.Length);
        result.UnlockBits(resultData);

        return result;
    }
}

internal static class StreamHelpers
{
    /// <exception cref="T:System.ArgumentNullException"><paramref name="bytesToSplitOn" /> is <see langword="null" />.</exception>
    /// <exception cref="T:System.ArgumentNullException"><paramref name="bytesToSearch" /> is <see langword="null" />.</exception>
    /// <exception cref="T:System.ApplicationException"><paramref name="bytesToSplitOn" /> has 0 length.</exception>
    internal static List<byte[]> SplitBytes(byte[] bytesToSearch, byte[] bytesToSplitOn, bool removeEmpty)

    {
        if (bytesToSearch == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1580217073));
        if (bytesToSplitOn == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1580216970));
        if (bytesToSplitOn.Length == 0)
            throw new ApplicationException(StringDecoder2.GetString(1580252303));
        // When the input is shorter than the separator, an empty list is returned rather than a
        // list holding the input.
        if (bytesToSearch.Length < bytesToSplitOn.Length)
            return new List<byte[]>();
        List<byte[]> list = new List<byte[]>();
        // Code page 1252 is a single-byte encoding, so each byte becomes one character and string
        // splitting finds the separator at the byte positions. The two length checks below throw
        // if converting the pieces back does not reproduce the input length.
        Encoding encoding = Encoding.GetEncoding(1252);
        string str1 = encoding.GetString(bytesToSearch, 0, bytesToSearch.Length);
        string str2 = encoding.GetString(bytesToSplitOn, 0, bytesToSplitOn.Length);
        // StringSplitOptions.None keeps empty pieces, so there is one more piece than separators
        // found. removeEmpty is applied later to the byte arrays.
        string[] strArray = str1.Split(new string[1] { str2 }, StringSplitOptions.None);
        int num1 = 0;
        int num2 = 0;
        foreach (string s in strArray)
        {
            byte[] bytes = encoding.GetBytes(s);
            list.Add(bytes);
            num1 += s.Length;
            num2 += bytes.Length;
        }
        // num3 is the number of separators removed. Splitting {1, 2, 0, 3} on {0} gives pieces {1,
        // 2} and {3}, so num1 = 3, num3 = 1 and num4 = 3 + 1 = 4, matching the input length.
        int num3 = strArray.Length - 1;
        int num4 = num1 + str2.Length * num3;
        if (num4 != bytesToSearch.Length)
            throw new ApplicationException(StringDecoder2.GetString(1580252330));
        // Repeats the same sum in bytes, so a piece whose re-encoding changed length causes an
        // exception.
        if (num2 + bytesToSplitOn.Length * num3 != bytesToSearch.Length)
            throw new ApplicationException(StringDecoder2.GetString(1580253015));
        if (removeEmpty)
        {
            // The list is walked backwards so RemoveAt does not shift entries not yet visited.
            // Empty pieces come from a leading or trailing separator or from two separators in a
            // row.
            for (int index = list.Count - 1; index >= 0; --index)
            {
                if (list[index].Length == 0)
                    list.RemoveAt(index);
            }
        }
        return list;
    }

    internal static byte[] ReadAllBytes(Stream stream)
    {
        // The stream must be seekable because reading always starts from position 0, whatever the
        // current position. A single Read call may return fewer bytes than stream.Length, so Read
        // is repeated until the buffer is full or the stream ends.
        stream.Seek(0L, SeekOrigin.Begin);
        byte[] buffer = new byte[stream.Length];
        int total = 0;
        int read;
        while (total < buffer.Length && (read = stream.Read(buffer, total, buffer.Length - total)) > 0)
            total += read;
        // If the stream ends early, the rest of the buffer stays zero and its length still equals
        // stream.Length.
        return buffer;
    }

    internal static string ReadAllText(Stream stream, Encoding encoding)
    {
        // Reads through ReadAllBytes, so the text always starts at position 0 whatever the
        // stream's current position.
        byte[] buffer = ReadAllBytes(stream);
        return encoding.GetString(buffer);
    }
}

internal sealed class SegmentSubdivider : TextContext
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580719473);
    }

    public override void EmitEnd()
    {
        LoadBindings(this);
        this.Painter = this.Painter;
    }

    /// <summary>
    /// Stores the node as Painter, whose Width GetEffectiveLimit starts from.
    /// </summary>
    public override void __n50b323796cabb963a867b9cc(LayoutNode6 node)
    {
        this.Painter = node;
    }

    /// <summary>
    /// Checks four keys in dviv in a fixed order. If either of the first two is present, its value
    /// is returned outright. The third caps Painter.Width, and the fourth raises the result to at
    /// least its value. For width 100 with the third key at 80 the result is 80; for width 50 with
    /// the third at 80 and the fourth at 60 it is 60.
    /// </summary>
    public int GetEffectiveLimit()
    {
        int valid = this.Painter.Width;
        if (dviv.Contains(StringDecoder2.GetString(1580719559)))
        {
            valid = Convert.ToInt32((this.dviv[StringDecoder2.GetString(1580719559)] as PercentageFormula2).eqwe);
            return valid;
        }
        if (dviv.Contains(StringDecoder2.GetString(1580694051)))
        {
            valid = Convert.ToInt32((this.dviv[StringDecoder2.GetString(1580694051)] as NumberedFieldProcessor).eqwe);
            return valid;
        }
        // When the third key's cap applies, the method returns at once, so the fourth key is not
        // checked.
        if (dviv.Contains(StringDecoder2.GetString(1580657968)))
        {
            int minFSize = Convert.ToInt32((this.dviv[StringDecoder2.GetString(1580657968)] as DefaultAttributeBinding).eqwe);
            if (valid > minFSize)
                return minFSize;
        }
        if (dviv.Contains(StringDecoder2.GetString(1580657964)))
        {
            int maxFSize = Convert.ToInt32((this.dviv[StringDecoder2.GetString(1580657964)] as SettingParser).eqwe);
            if (valid < maxFSize)
                return maxFSize;
        }
        return valid;

    }

    /// <summary>
    /// Adds one tab to the current segment of currentPageSize, or to a new segment when rowStart
    /// exceeds the current segment's available width. Returns false only when no segment can be
    /// obtained.
    /// </summary>
    public bool AddSegmentRecursive(TextLine2 currentPageSize, SessionOptions table, float height, float border, float defaultRowHeight, int colStart, int colEnd, int rowStart, int rowEnd, int minRows, int maxRows, int minCols, int maxCols)
    {
        LineBreaker4 currentPage = currentPageSize.EnsureSegment();
        if (currentPage == null)
            return false;
        // Style and metrics are set on the segment before AddTab, and the new-segment branch
        // repeats both calls.
        currentPage.SetStyle(table);
        currentPage.SetMetrics(height, border, defaultRowHeight);
        if (rowStart <= currentPage.GetAvailableWidth())
            currentPage.AddTab(colStart, colEnd, rowStart, rowEnd, maxRows, minRows, minCols, maxCols);
        else
        {
            currentPage = currentPageSize.CreateSegment();
            if (currentPage == null)
                return false;
            currentPage.SetStyle(table);
            currentPage.SetMetrics(height, border, defaultRowHeight);
            // In the new segment the original arguments are kept when colEnd is within
            // GetInitialX. Otherwise the three position arguments after colStart are all replaced
            // by the segment's available width.
            if (colEnd <= currentPage.GetInitialX())
                currentPage.AddTab(colStart, colEnd, rowStart, rowEnd, maxRows, minRows, minCols, maxCols);
            else
                currentPage.AddTab(colStart, currentPage.GetAvailableWidth(), currentPage.GetAvailableWidth(), currentPage.GetAvailableWidth(), maxRows, minRows, minCols, maxCols);
        }
        return true;
    }
}

internal sealed class CeilingOperator : ValidatedArgumentBase
{
    /// <summary>
    /// Pops one value, converts it to double, rounds it up and pushes the result, so 2.1 becomes 3
    /// and -2.1 becomes -2.
    /// </summary>
    public override void __n89f8defa740ab4e6c546777a(OperandStack stack)
    {
        stack.Push((StackValue)Math.Ceiling((double)stack.Pop()));
    }
}

[Serializable]
internal sealed class TypedSerializer : ComponentRegistry6
{
    /// <summary>
    /// initialized is still false when the default constructor checks it, so Initialize always runs
    /// there. The deserialization constructor does not call Initialize and does not set
    /// allowedTypes itself.
    /// </summary>
    bool initialized = false;

    public TypedSerializer()
    {
        if (!this.initialized)
        {
            Initialize();
            this.initialized = true;
        }
    }

    /// <summary>
    /// Constructor for de-serialization
    /// </summary>
    /// <param name="info">Serialization Info</param>
    /// <param name="context">Streaming Context</param>
    public TypedSerializer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580232955);
    }

    private void Initialize()
    {
        // allowedTypes lists RecordBase2 as the only entry.
        this.allowedTypes = new Type[] { typeof(RecordBase2) };
    }

    /// <summary>
    /// Takes the record from PeekJgd and pushes its length as a float. An IOException is reported
    /// through ProtocolMessage.SendError instead of propagating, and true is returned either way.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        RecordBase2 file = context.PeekJgd();
        try
        {
            context.PushFloat(file.ReadLength());
        }
        catch (IOException)
        {
            ProtocolMessage.SendError(context, new DescribedItem3());
        }
        return true;
    }
}

[Serializable]
internal sealed class FlushOperation : ItemProvider2
{

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580455509);
    }


    /// <summary>
    /// Calls the two methods of the current scope in this order and returns true.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        context.GetCurrentScope().__n3c937950b972533af4bffb82();
        PathBuilder15 cloned = context.GetCurrentScope().__n2543636768f56e236244c999();
        return true;
    }
}

[Serializable]
internal sealed class PayloadNode2 : ArrayNode
{
    /// <summary>
    /// payload is set only by the byte-array constructors and by deserialization. When it is
    /// non-null, Equals and the copy methods work on the bytes; otherwise they work on the Elements
    /// array from the base class.
    /// </summary>
    byte[] payload = null;

    /// <summary>
    /// Range constructors used by Slice2 and Clone. They pass the label to the base and do not call
    /// SetLabel.
    /// </summary>
    private PayloadNode2(string label, ProtocolMessage[] elements, int start, int length, bool loaded)
        : base(label, elements, start, length, loaded)
    {
        // Every constructor sets CurrentLevel to 4 except the serialization constructor, which
        // does not set it here.
        CurrentLevel = 4;
    }

    private PayloadNode2(string label, ProtocolMessage[] elements, int start, int length, bool loaded, bool encrypted)
        : base(label, elements, start, length, loaded, encrypted)
    {
        CurrentLevel = 4;
    }

    /// <param name="offset">Offset</param>
    /// <param name="o">o</param>
    public PayloadNode2(int offset, bool o)
        : base(offset, o)
    {
        CurrentLevel = 4;

        SetLabel(StringDecoder2.GetString(1580471055));
    }

    /// <param name="r">Raw Data</param>
    /// <param name="loaded">Whether document is fully loaded</param>
    public PayloadNode2(ProtocolMessage[] r, bool loaded)
        : base(r, loaded)
    {
        CurrentLevel = 4;
        SetLabel(StringDecoder2.GetString(1580471055));
    }

    /// <param name="r">Raw Data</param>
    /// <param name="loaded">Whether document is fully loaded</param>
    /// <param name="cloned">True if the object is the result of cloning</param>
    public PayloadNode2(ProtocolMessage[] r, bool loaded, bool cloned)
        : base(r, loaded, cloned)
    {
        CurrentLevel = 4;
        SetLabel(StringDecoder2.GetString(1580471055));
    }

    /// <param name="data">Raw Data</param>
    /// <param name="loaded">Whether document is fully loaded</param>
    public PayloadNode2(byte[] data, bool loaded)
        : base(data.Length, loaded)
    {
        // The array is stored as given, not copied, so later changes the caller makes to it are
        // visible through GetPayload2.
        this.payload = data;
        CurrentLevel = 4;

        SetLabel(StringDecoder2.GetString(1580471055));
    }

    /// <param name="data">Raw Data</param>
    /// <param name="loaded">Whether document is fully loaded</param>
    /// <param name="cloned">True if the object is the result of cloning</param>
    private PayloadNode2(byte[] data, bool loaded, bool cloned)
        : base(data.Length, loaded)
    {
        this.payload = data;
        CurrentLevel = 4;

        SetLabel(StringDecoder2.GetString(1580471055));
        // anrm records that this node was produced by cloning.
        anrm = cloned;
    }

    /// <param name="info">Serialization Info</param>
    /// <param name="ctx">Streaming Context</param>
    public PayloadNode2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctx)
        : base(info, ctx)
    {
        // Reads the payload under the same key that GetObjectData writes, so the two keys must
        // stay identical for a round trip.
        payload = (byte[])info.GetValue(StringDecoder2.GetString(1580225746), typeof(byte[]));
    }


    /// <summary>
    /// Get raw byte array
    /// </summary>
    /// <returns>Byte array</returns>
    public byte[] GetPayload2()
    {
        // Returns the stored array itself, not a copy.
        return payload;
    }

    public override string GetDescription()
    {
        return StringDecoder2.GetString(1580225762);
    }

    /// <summary>
    /// This method is used to return the specified section of the elements
    /// </summary>
    /// <param name="start">Start Index</param>
    /// <param name="length">Length of returned array</param>
    /// <returns>Sliced node</returns>
    public PayloadNode2 Slice2(int start, int length)
    {
        // Rejects a negative start or a range that ends past anrl. With anrl 10, start 8 and
        // length 3, the end 11 is too far and an ArgumentException is thrown.
        if ((start < 0) || ((start + length) > base.anrl))
            throw new System.ArgumentException(StringDecoder2.GetString(1580225778) + start.ToString() +
                StringDecoder2.GetString(1580704150) + length.ToString() + StringDecoder2.GetString(1580225709) + anrl.ToString() +
                StringDecoder2.GetString(1580704052));

        // The slice is built from label and Elements through the range constructor, and payload is
        // not carried over.
        PayloadNode2 retdata = new PayloadNode2(label, Elements, start, length, anro);
        return retdata;
    }

    /// <summary>
    /// Determins whether the specified Object is equal to the current node.
    /// </summary>
    /// <param name="obj">The System.Object to compare with the current Object.</param>
    /// <returns>true if the specified Object is equal to the current Object; otherwise, false.</returns>
    public override bool Equals(object obj)
    {
        bool result;
        // Byte comparison is used only when obj is a PayloadNode2 and both nodes have a payload.
        if (!(obj is PayloadNode2) || (payload == null) || (((PayloadNode2)obj).payload == null))
            result = base.Equals(obj);
        else
        {
            byte[] other = ((PayloadNode2)obj).payload;

            // Arrays of different lengths are unequal at once. Otherwise the first differing byte
            // returns false.
            if (payload.Length != other.Length)
                result = false;
            else
            {
                for (int i = 0; i < payload.Length; i++)
                    if (payload[i] != other[i])
                    {
                        result = false;
                        return result;
                    }

                result = true;
            }
        }
        return result;
    }

    public override object Clone()
    {
        PayloadNode2 cloned;
        // With a payload, the clone refers to the same byte array, whereas CloneMessage and
        // CreateLayout copy it. Only the element branch here carries over the disabled state.
        if (payload != null)
            cloned = new PayloadNode2(payload, anro, anrm);
        else
        {
            // Keeps the same start (anrk), length (anrl) and both flags.
            cloned = new PayloadNode2(label, Elements, anrk, anrl, anro, anrm);

            if (__n69a4baad9ba032845032b660())
                cloned.Disable();
        }

        return cloned;
    }

    /// <summary>
    /// Copies the payload bytes with Array.Copy, or otherwise builds the copy from ToElementArray.
    /// Both branches then re-apply Disable when __n69a4baad9ba032845032b660 is true for this node.
    /// </summary>
    public override ProtocolMessage CloneMessage()
    {
        PayloadNode2 ndata = null;
        if (payload != null)
        {
            byte[] data = new byte[payload.Length];
            Array.Copy(payload, data, payload.Length);
            ndata = new PayloadNode2(data, anro, anrm);
        }
        else ndata = new PayloadNode2(ToElementArray(), anro, anrm);

        if (__n69a4baad9ba032845032b660())
            ndata.Disable();

        return ndata;
    }

    /// <summary>
    /// With a payload, returns a byte copy that keeps the label and the disabled state. Otherwise
    /// it starts the recursive copy with empty pending and created maps and d true, so deferred
    /// references are patched at the end.
    /// </summary>
    public override ConformanceLevelBase CreateLayout(bool deep)
    {
        ConformanceLevelBase result;
        if (payload != null)
        {
            byte[] data = new byte[payload.Length];
            Array.Copy(payload, data, payload.Length);
            PayloadNode2 ndata = new PayloadNode2(data, anro, anrm);
            ndata.SetLabel(label);
            if (__n69a4baad9ba032845032b660())
                ndata.Disable();

            result = ndata;
        }
        else result = __na17583a942b435be5dfce54f(new OrderedMap<int, Dictionary<int, List<ProtocolMessage>>>(),
            new Dictionary<int, ProtocolMessage>(), true, true);

        return result;
    }

    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo ifo, System.Runtime.Serialization.StreamingContext ctx)
    {
        base.GetObjectData(ifo, ctx);

        // Written after the base data, under the key the serialization constructor reads.
        ifo.AddValue(StringDecoder2.GetString(1580225746), this.payload, typeof(byte[]));
    }

    public override string GetSummary()
    {
        string self = this.ToString();
        return self;
    }

    /// <summary>
    /// Builds the text from decoded pieces, the label and the range anrk to anrk + anrl. A disabled
    /// node gets an extra decoded piece before the label.
    /// </summary>
    public override string ToString()
    {
        return string.Concat(StringDecoder2.GetString(1580423844),
            (__n69a4baad9ba032845032b660() ? StringDecoder2.GetString(1580707054) : string.Empty), label,
            StringDecoder2.GetString(1580210666), anrk.ToString(),
            StringDecoder2.GetString(1580709539), (anrk + anrl).ToString(),
            StringDecoder2.GetString(1580225720));
    }

    /// <summary>
    /// Deep-copies the element array even when elements lead back to a node already being copied.
    /// pending maps the hash of each node under copy to, per owner hash, the slots that must later
    /// point at that node's copy. created maps hashes to finished copies.
    /// </summary>
    public override ConformanceLevelBase __na17583a942b435be5dfce54f(OrderedMap<int, Dictionary<int, List<ProtocolMessage>>> pending, Dictionary<int, ProtocolMessage> created, bool c = true, bool d = true)
    {
        if (payload != null)
        {
            var layout = CreateLayout(true);
            return layout;
        }
        else
        {
            bool isLayout;
            ProtocolMessage element;
            IColumnLayout column;
            ProtocolMessage[] copies = new ProtocolMessage[anrl];
            // Registering this node in pending first means any element below it that refers back
            // to it is deferred instead of copied again.
            if (!pending.ContainsKey(GetHashCode()))
                pending[GetHashCode()] = new Dictionary<int, List<ProtocolMessage>>();
            for (int i = 0; i < anrl; i++)
            {
                element = Elements[i];
                isLayout = element is IColumnLayout;
                if (isLayout)
                {
                    column = (IColumnLayout)element;
                    bool empty = column.IsEmpty();
                    // Empty layouts are shared, not copied.
                    if (empty)
                        copies[i] = element;
                    else
                    {
                        // If the element's copy is already under way, slot i is queued under that
                        // element and this node, and copies[i] stays null until patching.
                        bool known = pending.ContainsKey(element.GetHashCode());
                        if (known)
                        {
                            var missing = !pending[element.GetHashCode()].
                                    ContainsKey(GetHashCode());
                            if (missing)
                                pending[element.GetHashCode()]
                                    [GetHashCode()] = new List<ProtocolMessage>();
                            pending[element.GetHashCode()]
                                [GetHashCode()].Add(new IntegerValue6(i));
                        }
                        else copies[i] = column.__na17583a942b435be5dfce54f(pending, created, true, false);
                    }
                }
                else if (element == null)
                    copies[i] = null;
                else copies[i] = element.CloneMessage();
            }
            // The copy keeps this node's start, level, label and disabled state. It is recorded in
            // created so patching can find it by hash.
            var copy = new PayloadNode2(copies, anro);
            copy.anrk = anrk;
            copy.CurrentLevel = CurrentLevel;
            copy.SetLabel(label);
            if (__n69a4baad9ba032845032b660())
                copy.Disable();

            created[GetHashCode()] = copy;
            // Only the outermost call patches, because recursive calls pass d false. For example,
            // copying A whose element B holds A queues B's slot under A; once both copies exist,
            // that slot in B's copy is set to A's copy.
            if (d)
                foreach (var key in pending.GetKeys())
                {
                    foreach (var owner in pending[key].Keys)
                        foreach (var slot in pending[key][owner])
                        {
                            var target = (IColumnLayout)created[owner];
                            // Font dictionaries have the entry replaced through GetEntries. Other
                            // layouts use SwapItems with the slot and the finished copy.
                            if (target is FontDictionary)
                            {
                                var fonts = (FontDictionary)target;
                                fonts.GetEntries()[slot] = created[key];
                            }
                            else ((IColumnLayout)created[owner]).SwapItems(slot, created[key]);
                        }
                }
            return copy;
        }
    }
}

internal sealed class StringLookup3 : IStringTransform
{
    /// <summary>
    /// fontTable is built once and shared by all instances, and syncRoot guards only its creation.
    /// </summary>
    private static Dictionary<string, string> fontTable;
    // Object to lock during select and update operations
    private static readonly Object syncRoot = new Object();

    /// <summary>
    /// Returns the whole stored line for fontName, or null when the name is not in the table. The
    /// first call loads the table.
    /// </summary>
    [edm]
    public string Transform(string fontName)
    {
        string metricFile;
        if (!GetTable().TryGetValue(fontName, out metricFile))
            return null;

        return metricFile;
    }

    private static Dictionary<string, string> LoadTable()
    {
        using (Stream afmTable =
            Environment2.OpenResource(StringDecoder2.GetString(1580863616), StringDecoder2.GetString(1580498722), Assembly.GetExecutingAssembly()))
        using (var file = new StreamReader(afmTable))
        {
            // 190 is only the initial capacity, and the dictionary grows if the resource has more
            // lines.
            Dictionary<string, string> table = new Dictionary<string, string>(190);

            // The first two lines are skipped as header. Reading stops at the end of the stream or
            // at the first line that starts with the decoded end marker.
            SkipHeader(file);

            string s;
            while ((s = file.ReadLine()) != null)
            {
                if (s.StartsWith(StringDecoder2.GetString(1580863669)))
                    break;

                // Each line is stored whole under its extracted key. Dictionary.Add throws
                // ArgumentException on a repeated key, which aborts the load.
                string fontKey = ExtractKey(s);
                table.Add(fontKey, s);
            }
            return table;
        }
    }

    private static string ExtractKey(string line)
    {
        // The key is the text from one character past where the first decoded marker starts up to
        // where the second marker first occurs.
        int startPos = line.IndexOf(StringDecoder2.GetString(1580706448));
        int endPos = line.IndexOf(StringDecoder2.GetString(1580706472));
        return line.Substring(startPos + 1, endPos - startPos - 1);
    }

    private static void SkipHeader(StreamReader file)
    {
        file.ReadLine();
        file.ReadLine();
    }

    private static Dictionary<string, string> GetTable()
    {
        // The outer check skips the lock once the table exists. The inner check stops a thread
        // that waited on the lock from loading the table again. If LoadTable throws, fontTable
        // stays null and the next call tries again.
        if (fontTable == null)
        {
            lock (syncRoot)
            {
                if (fontTable == null)
                    fontTable = LoadTable();
            }
        }

        return fontTable;
    }
}
