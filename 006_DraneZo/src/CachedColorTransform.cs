using System;
using System.Collections.Generic;


using System.Linq;

/// <summary>
/// Converts pixel rows between color spaces and caches the converted colors.
/// </summary>
internal partial class CachedColorTransform : PixelConverterBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CachedColorTransform"/> class.
    /// </summary>
    public CachedColorTransform()
    {
        // The cache lives for the life of this instance and is never cleared, so it grows by one
        // entry per distinct input color.
        this.bygo = new Dictionary<CacheKey, double[]>();
    }

    /// <summary>
    /// Sets up the transform between the source and the destination color space.
    /// </summary>
    /// <param name="srcColorSpace">Source color space.</param>
    /// <param name="dstColorSpace">Destination color space.</param>
    /// <param name="renderingIntent">Rendering intent of ICC profile.</param>
    /// <param name="useBlackPointCompensation">Use black pont of compensation in transformation.</param>
    public void Initialize(FontDataStream srcColorSpace, FontDataStream dstColorSpace, bool renderingIntent, bool useBlackPointCompensation)
    {
        // A transform must be set up here before any row conversion, which otherwise throws.
        this.bygn = new rzc(true, renderingIntent, useBlackPointCompensation);
        try
        {
            // Each profile is registered separately, so a bad source profile falls back to a
            // default without affecting the destination.
            this.bygn.eiyq(srcColorSpace.__nc19a797fa1fd590cd2e5b42d());
        }
        catch (ezi)
        {
            // could not convert the source color space.
            bygn.eiyq(toh.errp().atvt());
        }
        try
        {
            this.bygn.eiyq(dstColorSpace.__nc19a797fa1fd590cd2e5b42d());
        }
        catch (ezi)
        {
            // could not convert the destination color space.
            bygn.eiyq(toh.errq().atvt());
        }
    }

    /// <summary>
    /// Used to get array of bytes from image.
    /// </summary>
    /// <param name="rasterData">An array of bytes from image.</param>
    /// <param name="rowOffsetBytes">Amount of offset in bytes.</param>
    /// <param name="rowLengthBytes">Row length in bytes.</param>
    /// <param name="numPixelsAcross">Number of pixels on the horizontal clculated from left margin.</param>
    /// <param name="numColsDown">Number of pixels on the vertical clculated from top margin.</param>
    /// <param name="imageBytes">An array of bytes from the image.</param>
    /// <param name="imageOffset">The amount of offset in pixels.</param>
    /// <param name="numBytesAcross">Number of pixels on the horizontal clculated from left margin.</param>
    protected override void ConvertIccRows(byte[] rasterData, int rowOffsetBytes, int rowLengthBytes, int numPixelsAcross, int numColsDown, byte[] imageBytes, int imageOffset, int numBytesAcross)
    {
        // Guards against converting rows before Initialize has run.
        if (this.bygn == null)
        {
            throw new ArgumentNullException("transformer");
        }

        // Component counts come from the source and destination color models; the input and output
        // buffers are sized once and reused for every pixel.
        int numSrcComponents = exzf.dfyc();
        int numDstComponents = exyx.dfyc();

        double[] input = new double[numSrcComponents];
        double[] output = new double[numDstComponents];

        int rowOffset = rowOffsetBytes;
        int index = imageOffset;
        for (int row = 0; row < numColsDown; ++row)
        {
            int rasterIdx = rowOffset;
            int imageIdx = index;
            for (int col = 0; col < numPixelsAcross; ++col)
            {
                for (int i = 0; i < numSrcComponents; ++i)
                {
                    // Bytes are scaled to 0..1 for the transform, for example 128 becomes about
                    // 0.502.
                    input[i] = (rasterData[rasterIdx++]) / 255.0;
                }
                this.Transform(input, output);
                for (int i = 0; i < numDstComponents; ++i)
                {
                    // The cast truncates rather than rounds, so 0.502 * 255 = 128.01 gives 128 but
                    // 0.5 gives 127.
                    imageBytes[imageIdx++] = (byte)(output[i] * 255);
                }
            }
            // Source rows advance by exzd while output rows advance by numBytesAcross, so the two
            // layouts may have different strides.
            rowOffset += exzd;
            index += numBytesAcross;
        }
    }
    /// <summary>
    /// Gets the array of bytes from planar raster data.
    /// </summary>
    /// <param name="interleavedRaster">The raster having image.</param>
    /// <param name="rasterData">An array of bytes from image.</param>
    /// <param name="rowOffsetBytes">Amount of offset in bytes.</param>
    /// <param name="rowLengthBytes">Row length in bytes.</param>
    /// <param name="numPixelsAcross">Number of pixels on the horizontal clculated from left margin.</param>
    /// <param name="numColsDown">Number of pixels on the vertical clculated from top margin.</param>
    /// <param name="imageBytes">An array of bytes from the image.</param>
    /// <param name="imageOffset">The amount of offset in pixels.</param>
    /// <param name="numBytesAcross">Number of pixels on the horizontal clculated from left margin.</param>
    /// <param name="pixelsOffset">The step between source rows.</param>
    protected override void ConvertIccPlanarRows(PixelRegion interleavedRaster, byte[][] rasterData, int rowOffsetBytes, int rowLengthBytes, int numPixelsAcross, int numColsDown, byte[] imageBytes, int imageOffset, int numBytesAcross, int pixelsOffset)
    {
        if (this.bygn == null)
        {
            throw new ArgumentNullException("transformer");
        }

        int numSrcComponents = exzf.dfyc();
        int numDstComponents = exyx.dfyc();

        double[] input = new double[numSrcComponents];
        double[] output = new double[numDstComponents];

        int rowOffset = rowOffsetBytes;
        int index = imageOffset;
        for (int row = 0; row < numColsDown; ++row)
        {
            int imageIdx = index;
            // Columns run over the region's own range, not numPixelsAcross, and each plane holds
            // one component per column.
            for (int col = interleavedRaster.cgcd(); col < interleavedRaster.cgch(); ++col)
            {
                int offset = rowOffset + col;
                for (int i = 0; i < numSrcComponents; ++i)
                {
                    // Planar input: component i of a pixel is read from plane i at the same
                    // offset.
                    input[i] = (rasterData[i][offset]) / 255.0;
                }
                this.Transform(input, output);
                for (int i = 0; i < numDstComponents; ++i)
                {
                    imageBytes[imageIdx++] = (byte)(output[i] * 255);
                }
            }
            rowOffset += pixelsOffset;
            index += numBytesAcross;
        }
    }
    /// <summary>
    /// Transforms the color values, reusing earlier results for the same input.
    /// </summary>
    /// <param name="input">Input values for conversion.</param>
    /// <param name="output">Output array of converted values.</param>
    protected void Transform(double[] input, double[] output)
    {
        // The key copies the input, so reusing the input buffer for the next pixel cannot change
        // stored keys.
        CacheKey key = new CacheKey(input);

        double[] rgb;
        if (this.bygo.TryGetValue(key, out rgb))
        {
            // A cache hit copies the stored values into the caller's buffer rather than handing
            // out the cached array, which keeps cache entries from being changed.
            Buffer.BlockCopy(rgb, 0, output, 0, rgb.Length * sizeof(double));
        }
        else
        {
            this.bygn.eiyr(input, output);
            // The output is stored as a copy because the caller reuses the output buffer for the
            // next pixel.
            this.bygo.Add(key, output.ToArray());
        }
    }
    /// <summary>
    /// Cache key over an array of color values.
    /// </summary>
    internal sealed partial class CacheKey
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CacheKey"/> class.
        /// </summary>
        /// <param name="numbers">Array of numbers.</param>
        public CacheKey(double[] numbers)
        {
            // The copy keeps the hash stable while the dictionary holds the key.
            this.Values = numbers.ToArray();
        }

        /// <summary>
        /// Checks whether the object equals to given object.
        /// </summary>
        /// <param name="obj">Object for comparsion.</param>
        /// <returns>Returns boolean whether the values are equal.</returns>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            var key = (CacheKey)obj;
            return ValuesEqual(this.Values, key.Values);
        }

        /// <summary>
        /// Gets hash code of the key values.
        /// </summary>
        /// <returns>Returns the hash code.</returns>
        public override int GetHashCode()
        {
            var key = this;
            return HashValues(key.Values);
        }

        /// <summary>
        /// Used to calculate hash of given array.
        /// </summary>
        /// <param name="array">Array to hash.</param>
        /// <returns>Returns the hash.</returns>
        public static int HashValues(double[] array)
        {
            if (array == null)
            {
                return 0;
            }
            int hash = 1;
            for (int i = 0; i < array.Length; i++)
            {
                double v = array[i];
                // Same 31-multiplier scheme as common array hashing; an empty array hashes to 1, a
                // null array to 0.
                hash = 31 * hash + v.GetHashCode();
            }
            return hash;
        }

        /// <summary>
        /// Checks if values are equal.
        /// </summary>
        /// <param name="leftArr">Left array.</param>
        /// <param name="rightArr">Right array.</param>
        /// <returns>Returns boolean whether the values are equal.</returns>
        public static bool ValuesEqual(double[] leftArr, double[] rightArr)
        {
            if (leftArr == rightArr)
            {
                return true;
            }
            if (leftArr == null || rightArr == null || leftArr.Length != rightArr.Length)
            {
                return false;
            }
            for (var i = 0; i < leftArr.Length; i++)
            {
                // Elements compare with double.Equals, which agrees with double.GetHashCode.
                var isHashesEqual = leftArr[i].Equals(rightArr[i]);
                if (!isHashesEqual)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
