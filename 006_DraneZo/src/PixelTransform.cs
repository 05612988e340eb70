/*
 * Converts pixels through a colour transform that Configure builds. Each channel byte goes in as a
 * value in 0..1 and each result comes back as a byte. One ProcessPixels overload reads interleaved
 * bytes from one array; the other reads one plane per input channel over a tile's column range.
 * Both send every pixel through TransformCached, which stores results in a dictionary keyed by the
 * input values, so a repeated colour skips the transform. Configure must run first, because both
 * overloads throw while transform is null.
 */
using System;
using System.Collections.Generic;

internal partial class PixelTransform : PixelConverter
{
    public PixelTransform()
        : base()
    {
        cache = new Dictionary<ArrayKey, double[]>();
    }

    public void Configure(BaseStream source, BaseStream target, bool firstOption, bool secondOption)
    {
        // A fresh bab replaces any earlier one, and source settings are passed to ajxx before
        // target settings.
        transform = new bab(true, firstOption, secondOption);

        try
        {
            transform.ajxx(source.cbcf());
        }
        catch (fgs)
        {
            // If reading the source settings throws fgs, the settings from
            // CompressionSettings.awac().bkoo() are used instead, so Configure still completes.
            transform.ajxx(CompressionSettings.awac().bkoo());
        }

        try
        {
            transform.ajxx(target.cbcf());
        }
        catch (fgs)
        {
            // The target side falls back in the same way, but through awad instead of awac.
            transform.ajxx(CompressionSettings.awad().bkoo());
        }
    }

    protected override void ProcessPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        if (transform == null)
        {
            throw new ArgumentNullException(StringTable.xmn(-75467370));
        }

        int inputIndex;
        int outputIndex;
        int sourceRow;
        int targetRow;
        int row;
        int column;

        // Each pixel consumes inputCount source bytes and writes outputCount target bytes, so each
        // target row needs width * outputCount bytes from targetPosition.
        int inputCount = DecoderTables.bipo();
        int outputCount = PixelLayout.bipo();
        double[] input = new double[inputCount];
        double[] output = new double[outputCount];

        sourceRow = sourceOffset;
        targetRow = targetOffset;
        for (row = 0; row < height; row++)
        {
            int sourcePosition = sourceRow;
            int targetPosition = targetRow;
            for (column = 0; column < width; column++)
            {
                for (inputIndex = 0; inputIndex < inputCount; inputIndex++)
                {
                    // Each byte is scaled to 0..1; for example, 255 becomes 1.0 and 51 becomes
                    // 0.2.
                    input[inputIndex] = (source[sourcePosition++] / 255.0);
                }

                TransformCached(input, output);

                for (outputIndex = 0; outputIndex < outputCount; outputIndex++)
                {
                    // The cast truncates, so an output of 0.5 gives 127.5, which is stored as 127.
                    target[targetPosition++] = (byte)(output[outputIndex] * 255);
                }
            }
            // Rows advance by cqqa in the source and by targetStride in the target, whatever
            // number of bytes the pixel loop used.
            sourceRow += cqqa;
            targetRow += targetStride;
        }
    }

    protected override void ProcessPixels(CmykTile tile, byte[][] planes, int sourceOffset, int x, int y, int height, byte[] target, int targetOffset, int targetStride, int sourceStride)
    {
        if (transform == null)
        {
            throw new ArgumentNullException(StringTable.xmn(-75467386));
        }

        int inputIndex;
        int column;
        int outputIndex;
        int sourceRow;
        int targetRow;
        int row;

        int inputCount = DecoderTables.bipo();
        int outputCount = PixelLayout.bipo();
        double[] input = new double[inputCount];
        double[] output = new double[outputCount];
        sourceRow = sourceOffset;
        targetRow = targetOffset;

        for (row = 0; row < height; row++)
        {
            int targetPosition = targetRow;
            // Columns run from tile.aqjz() up to but not including tile.aqkd(), and each column
            // reads the same position in every plane.
            for (column = tile.aqjz(); column < tile.aqkd(); column++)
            {
                int sourcePosition = sourceRow + column;

                for (inputIndex = 0; inputIndex < inputCount; inputIndex++)
                {
                    // Plane inputIndex supplies channel inputIndex, so planes must hold at least
                    // inputCount arrays.
                    input[inputIndex] = (planes[inputIndex][sourcePosition] / 255.0);
                }

                TransformCached(input, output);
                for (outputIndex = 0; outputIndex < outputCount; outputIndex++)
                {
                    target[targetPosition++] = (byte)(output[outputIndex] * 255);
                }
            }
            sourceRow += sourceStride;
            targetRow += targetStride;
        }
    }

    protected void TransformCached(double[] input, double[] output)
    {
        // The key holds jil.cqjp(input) rather than the input array itself, which the callers
        // overwrite for every pixel.
        PixelTransform.ArrayKey key = new PixelTransform.ArrayKey(input);

        double[] cached;
        if (cache.TryGetValue(key, out cached))
        {
            // BlockCopy counts bytes, 8 per double, so four cached values copy 32 bytes, and
            // output must be at least that long.
            Buffer.BlockCopy(cached, 0, output, 0, cached.Length * 8);
            return;
        }

        transform.ajxy(input, output);
        // The result is stored only after ajxy has run, so a later pixel with the same input
        // values is served from the cache.
        cache[key] = jil.cqjp(output);
    }

    internal sealed partial class ArrayKey
    {
        public ArrayKey(double[] source)
        {
            values = jil.cqjp(source);
        }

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
            var other = (ArrayKey)obj;
            return ArrayKey.ArraysEqual(values, other.values);
        }

        public override int GetHashCode()
        {
            int hash = ArrayKey.ComputeHash(values);
            return hash;
        }

        public static int ComputeHash(double[] array)
        {
            if (array == null)
            {
                return 0;
            }

            int hash = 1;

            for (int index = 0; index < array.Length; index++)
            {
                double item = array[index];
                // Starting from 1 and multiplying by 31 keeps element order significant: {a, b}
                // gives 961 + 31·h(a) + h(b). A null array hashes to 0 and an empty one to 1, and
                // overflow wraps unless the build checks arithmetic.
                hash = 31 * hash + item.GetHashCode();
            }

            return hash;
        }

        public static bool ArraysEqual(double[] first, double[] second)
        {
            if (first == second)
            {
                return true;
            }
            if (first == null || second == null || first.Length != second.Length)
            {
                return false;
            }

            for (int index = 0; index < first.Length; index++)
            {
                // Elements are compared by their hash codes rather than by ==, so this test uses
                // the same per-element values as ComputeHash.
                if (first[index].GetHashCode() != second[index].GetHashCode())
                {
                    return false;
                }
            }

            return true;
        }
    }
}
