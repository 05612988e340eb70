internal partial class CachedPixelConverter : PixelConverter2
{
    /// <summary>Специальная ICC-цветовая компонента с кэшем цветовой конвертации.</summary>
    public CachedPixelConverter()
    {
        // Keys are compared by array contents through VectorCacheKey, so equal input vectors share
        // one cached result for the life of this converter.
        bfmw = new System.Collections.Generic.Dictionary<VectorCacheKey, double[]>();
    }

    /// <summary>Задать исходное и выходное цветовые пространства.</summary>
    public void LoadSources(ImageData source, ImageData target, bool firstOption, bool secondOption)
    {
        // A new transformer replaces any previous one, and the cache is not cleared here.
        // LoadSources must run before either ConvertPixels, otherwise the null check there throws.
        bfmv = new ColorTransformer(true, firstOption, secondOption);

        try
        {
            // The source space is passed to dpzi first and the target second. If either image's
            // bavm() throws DecodeException, the matching fallback from ImageFactory (cibg for
            // source, cibh for target) is used in its place.
            bfmv.dpzi(source.bavm());
        }
        catch (DecodeException)
        {
            bfmv.dpzi(ImageFactory.cibg().ckfr());
        }
        try
        {
            bfmv.dpzi(target.bavm());
        }
        catch (DecodeException)
        {
            bfmv.dpzi(ImageFactory.cibh().ckfr());
        }
    }

    /// <summary>Основной метод конвертации для данных с чередующимися компонентами.</summary>
    override protected void ConvertPixels(byte[] source, int sourceOffset, int startIndex, int width, int height, byte[] destination, int destinationOffset,
        int destinationStride)
    {
        if (bfmv == null)
        {
            throw new System.ArgumentNullException(StringTable.ypf(1422854358));
        }

        int i, j, sourceRow, destinationRow, row, column;

        int inputCount = aylv.ecmt(); // Число входных компонент.
        int outputCount = ayln.ecmt(); // Число выходных компонент.

        // Both buffers are allocated once per call and reused for every pixel. This is why
        // TransformVector copies them before caching.
        double[] input = new double[inputCount];
        double[] output = new double[outputCount];

        sourceRow = sourceOffset;
        destinationRow = destinationOffset;

        for (row = 0; row < height; row++)
        {
            int sourceIndex = sourceRow;
            int destinationIndex = destinationRow;

            for (column = 0; column < width; column++)
            {
                for (i = 0; i < inputCount; i++)
                {
                    // Each byte is scaled to the range 0..1, so 0 becomes 0.0, 255 becomes 1.0,
                    // and 128 becomes about 0.502.
                    input[i] = source[sourceIndex++] / 255d;
                }
                TransformVector(input, output);
                for (j = 0; j < outputCount; j++)
                {
                    // The cast truncates rather than rounds. For example, an output of 0.5 gives
                    // 127.5, which is stored as 127.
                    destination[destinationIndex++] = (byte)(output[j] * 255);
                }
            }
            // Source rows advance by aylt, so any padding past width*inputCount is skipped.
            // Destination rows advance by destinationStride.
            sourceRow += aylt;
            destinationRow += destinationStride;
        }
    }

    // Основной метод конвертации для планарных данных в заданной области.
    override protected void ConvertPixels(Bounds2 bounds, byte[][] planes, int planeOffset, int
        startIndex, int
        width, int height, byte[] destination, int destinationOffset, int destinationStride, int planeStride)
    {
        if (bfmv == null)
        {
            throw new System.ArgumentNullException(StringTable.ypf(1422854182));
        }

        int i, j, column, planeRow, destinationRow, row;

        int inputCount = aylv.ecmt(); // Input.
        int outputCount = ayln.ecmt();

        double[] input = new double[inputCount];

        double[] output = new double[outputCount];

        // The plane pointer starts at bounds row chyh. The loop runs for height rows, and each row
        // covers columns chyf up to chyj exclusive.
        planeRow = planeOffset + bounds.chyh() * planeStride;
        destinationRow = destinationOffset;

        for (row = 0; row < height; row++)
        {
            int destinationIndex = destinationRow;

            for (column = bounds.chyf(); column < bounds.chyj(); column++)
            {
                int planeIndex = planeRow + column;
                for (i = 0; i < inputCount; i++)
                {
                    // Component i is read from planes[i], so at least inputCount planes must be
                    // present.
                    input[i] = planes[i][planeIndex] / 255d;
                }
                TransformVector(input, output);
                for (j = 0; j < outputCount; j++)
                {
                    destination[destinationIndex++] = (byte)(output[j] * 255);
                }
            }
            planeRow += planeStride;
            destinationRow += destinationStride;
        }
    }

    /// <summary>Выполнить цветопреобразование с кэшированием результата.</summary>
    protected void TransformVector(double[] input, double[] output)
    {
        // The key clones the input, so a later overwrite of the reused input buffer cannot change
        // keys already stored in the dictionary.
        VectorCacheKey key = new VectorCacheKey(input);
        double[] cached;
        if (bfmw.TryGetValue(key, out cached))
        {
            // BlockCopy counts bytes, which is why the double count is multiplied by
            // sizeof(double).
            System.Buffer.BlockCopy(cached, 0, output, 0, (cached.Length) * sizeof(double));
            return;
        }
        bfmv.dpzj(input, output);
        // A clone is stored because output is the caller's reused buffer and would otherwise be
        // overwritten by the next pixel.
        bfmw[key] = (double[])output.Clone();
    }
    // Класс-обертка для кэширования массива цветовых составляющих.
    internal sealed partial class VectorCacheKey
    {
        public VectorCacheKey(double[] values)
        {
            bfmz = (double[])values.Clone();
        }

        public override bool Equals(object other)
        {
            if (this == other)
                return true;
            if (other == null)
                return false;
            if (this.GetType() != other.GetType())
                return false;
            VectorCacheKey otherKey = (VectorCacheKey)other;
            return ArraysEqual(bfmz, otherKey.bfmz);
        }

        public override int GetHashCode()
        {
            VectorCacheKey key = this;
            return ComputeHash(key.bfmz);
        }
        /// <summary>
        /// Folds every element as hash*31 plus the element's hash, starting from 1. An empty array
        /// gives 1 and a null array gives 0.
        /// </summary>
        public static int ComputeHash(double[] values)
        {
            if (values == null)
                return 0;
            int hash = 1;
            for (int i = 0; i < values.Length; i++)
            {
				double value = values[i];
                hash = 31 * hash + value.GetHashCode();
            }
            return hash;
        }

        public static bool ArraysEqual(double[] first, double[] second)
        {
            if (first == second)
                return true;
            if (first == null || second == null || first.Length != second.Length)
                return false;

            // Two elements count as equal when their double GetHashCode values match.
            for (int i = 0; i < first.Length; i++)
                if (first[i].GetHashCode() != second[i].GetHashCode())
                    return false;

            return true;
        }
    }
}
