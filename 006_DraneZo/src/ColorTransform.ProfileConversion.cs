/*
 * Converts pixels between colour spaces through a ColorTransformEngine built from a source profile
 * and a target profile, and can memoise the results. InitializeProfiles must run before
 * ConvertRows or ConvertPlanes: it builds the engine, falls back to a default profile when one
 * fails to parse, and turns caching on. Both conversion methods scale each byte component to the
 * 0..1 range, pass the pixel through the current converter delegate and scale the results back to
 * bytes. The cache maps input vectors to output vectors and compares them element by element.
 */
using System;
using System.Collections.Generic;

internal partial class ColorTransform : PixelConverterBase
{
    public ColorTransform()
    {
        // Arrays compare by reference by default, so the comparer is needed for equal vectors to
        // find the same cache entry.
        cache = new Dictionary<double[], double[]>(new VectorEqualityComparer());
        // The converter delegate itself is assigned only by SetIsCached, which InitializeProfiles
        // calls.
        isCached = true;
    }

    public bool GetIsCached()
    {
        return isCached;
    }

    public void SetIsCached(bool value)
    {
        if (value)
        {
            SetConverter(new ColorConversionDelegate<double[], double[]>(ConvertCached));
        }
        else
        {
            // The uncached delegate is bound to the engine instance present at this call;
            // ConvertCached instead reads the engine field on each use.
            SetConverter(new ColorConversionDelegate<double[], double[]>(engine.Transform));
        }

        isCached = value;
    }

    protected ColorConversionDelegate<double[], double[]> GetConverter()
    {
        return converter;
    }

    private void SetConverter(ColorConversionDelegate<double[], double[]> value)
    {
        converter = value;
    }

    public void InitializeProfiles(ByteSource sourceProfile, ByteSource targetProfile, bool firstFlag, bool secondFlag)
    {
        // Builds a new engine on each call; the source profile is added before the target profile.
        engine = new ColorTransformEngine(true, firstFlag, secondFlag);
        try
        {
            engine.AddProfile(sourceProfile.GetProfileData());
        }
        catch (ProfileFormatException)
        {
            engine.AddProfile(DefaultColorProfiles.GetSourceProfile().GetData());
        }

        try
        {
            engine.AddProfile(targetProfile.GetProfileData());
        }
        catch (ProfileFormatException)
        {
            engine.AddProfile(DefaultColorProfiles.GetTargetProfile().GetData());
        }

        SetIsCached(true);
    }

    protected override void ConvertRows(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        if (engine == null)
        {
            throw new ArgumentNullException(StringTable.Get(243916511));
        }

        int inputCount = SourceColorSpace.GetComponentCount();
        int outputCount = TargetColorSpace.GetComponentCount();
        // Both buffers are reused for every pixel, so the converter must write every output
        // element each time.
        double[] input = new double[inputCount];
        double[] output = new double[outputCount];
        int sourceRow = sourceOffset;
        int targetRow = targetOffset;
        for (int row = 0; row < height; row++)
        {
            int sourceIndex = sourceRow;
            int targetIndex = targetRow;
            for (int x = 0; x < width; x++)
            {
                for (int i = 0; i < inputCount; i++)
                {
                    // Maps a byte to 0..1; for example, 128 becomes about 0.502.
                    input[i] = source[sourceIndex++] / 255d;
                }

                GetConverter()(input, output);

                for (int j = 0; j < outputCount; j++)
                {
                    // The cast truncates: 0.5 * 255 = 127.5 is stored as 127.
                    target[targetIndex++] = (byte)(output[j] * 255d);
                }
            }

            // Advancing by the strides, not by the pixel width, skips any padding at the end of
            // each row.
            sourceRow += SourceStride;
            targetRow += targetStride;
        }
    }

    protected override void ConvertPlanes(PlaneSource region, byte[][] planes, int planeOffset, int width, int height, int rowCount, byte[] target, int targetOffset, int targetStride, int planeStride)
    {
        if (engine == null)
        {
            throw new ArgumentNullException(StringTable.Get(243916527));
        }

        int inputCount = SourceColorSpace.GetComponentCount();
        int outputCount = TargetColorSpace.GetComponentCount();
        double[] input = new double[inputCount];
        double[] output = new double[outputCount];
        // Reads one plane per input component at the same index; rows start at region.GetTop(),
        // columns run from GetLeft() up to but not including GetRight(), and rowCount rows are
        // converted.
        int planeRow = planeOffset + region.GetTop() * planeStride;
        int targetRow = targetOffset;
        for (int row = 0; row < rowCount; row++)
        {
            int targetIndex = targetRow;
            for (int x = region.GetLeft(); x < region.GetRight(); x++)
            {
                int planeIndex = planeRow + x;
                for (int i = 0; i < inputCount; i++)
                {
                    input[i] = planes[i][planeIndex] / 255d;
                }

                GetConverter()(input, output);

                for (int j = 0; j < outputCount; j++)
                {
                    target[targetIndex++] = (byte)(output[j] * 255d);
                }
            }

            planeRow += planeStride;
            targetRow += targetStride;
        }
    }

    private void ConvertCached(double[] input, double[] output)
    {
        // The caller reuses the input array for every pixel, so the key must be a copy or later
        // pixels would overwrite the stored key.
        double[] key = ArrayUtility.Clone(input);
        double[] cached;
        if (cache.TryGetValue(key, out cached))
        {
            // Copies cached.Length elements, the length of the output stored on the first miss.
            Array.Copy(cached, 0, output, 0, cached.Length);
            return;
        }

        engine.Transform(key, output);
        // Stores a copy because the caller reuses the output array as well.
        cache[key] = ArrayUtility.Clone(output);
    }

    private sealed class VectorEqualityComparer : IEqualityComparer<double[]>
    {
        public bool Equals(double[] x, double[] y)
        {
            if (x.Length != y.Length)
            {
                return false;
            }

            for (int i = 0; i < x.Length; i++)
            {
                // Two vectors match when they have the same length and each pair of elements has
                // the same hash code, which agrees with GetHashCode below.
                if (x[i].GetHashCode() != y[i].GetHashCode())
                {
                    return false;
                }
            }

            return true;
        }

        public int GetHashCode(double[] values)
        {
            int hash = 1;
            for (int i = 0; i < values.Length; i++)
            {
                // Folds the elements with multiplier 31; for [a, b] the result is 31 * (31 + h(a))
                // + h(b), and overflow wraps.
                hash = 31 * hash + values[i].GetHashCode();
            }

            return hash;
        }
    }
}
