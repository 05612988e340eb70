/*
 * Estimates coding costs for symbol histograms and applies per-pixel color transforms to packed
 * ARGB ints. Histogram costs start from an entropy-style term: the bit cost of the total minus the
 * bit cost of each count, all from ComputeBitCost. BlendCost then mixes that term with a simpler
 * estimate. Run-length costs come from RunStats, filled by BuildRunStats or BuildPairRunStats and
 * weighted in ComputeRunStatsCost, and ComputePairCost adds both kinds of cost for the
 * element-wise sum of two histograms. The histogram fillers and the subtract-green and cross-color
 * transforms read pixels through IIndexedValues, taking a direct int array path when StreamHelper
 * yields one.
 */
using System;

static class Metrics2 {
    /// <summary>
    /// Scans the first length counts once, collecting the total, the number of nonzero counts, the
    /// largest count and the summed bit costs. trivialSymbol is the index of the only nonzero count
    /// when exactly one exists, otherwise -1. Sum and maximum are narrowed to int before blending.
    /// </summary>
    public static double ComputeSparseCost(long[] counts, int length, out int trivialSymbol)
    {
        double entropy = 0;
        long sum = 0;
        int nonZeros = 0;
        int lastSymbol = -1;
        int index;
        long maxValue = 0;
        for (index = 0; index < length; ++index)
        {
            if (counts[index] != 0)
            {
                sum += counts[index];
                lastSymbol = index;
                ++nonZeros;
                entropy -= ComputeBitCost(counts[index]);
                if (maxValue < counts[index])
                    maxValue = counts[index];
            }
        }
        entropy += ComputeBitCost(sum);
        trivialSymbol = nonZeros == 1 ? lastSymbol : -1;
        return BlendCost(nonZeros, (int)sum, (int)maxValue, entropy);
    }
    /// <summary>
    /// Works like ComputeSparseCost but on first[i] + second[i], with each pair sum truncated to
    /// int and no trivial symbol reported.
    /// </summary>
    public static double ComputePairedSparseCost(long[] first, long[] second, int length)
    {
        double entropy = 0;
        int combined;
        int sum = 0;
        int nonZeros = 0;
        int maxValue = 0;
        int index;
        for (index = 0; index < length; ++index)
        {
            combined = (int)(first[index] + second[index]);
            if (combined != 0)
            {
                sum += combined;
                nonZeros++;
                entropy -= ComputeBitCost(combined);
                if (maxValue < combined)
                    maxValue = combined;
            }
        }
        entropy += ComputeBitCost(sum);
        return BlendCost(nonZeros, sum, maxValue, entropy);
    }
    /// <summary>
    /// Chooses the blend by nonzero count: 0 or 1 symbols cost nothing, 2 symbols lean almost
    /// entirely on sum, 3 and 4 use mix 0.95 and 0.70, and 5 or more use 0.627. The result never
    /// falls below entropy. Example: nonZeros 3, sum 10, maxValue 6 and entropy 12 give refined 14,
    /// then 0.95*14 + 0.05*12 = 13.9, which is returned.
    /// </summary>
    public static double BlendCost(int nonZeros, int sum, int maxValue, double entropy)
    {
        double mix;
        if (nonZeros < 5)
        {
            switch (nonZeros)
            {
                case <= 1:
                    return 0;
                case 2:
                    return 0.99 * sum + 0.01 * entropy;
                default:
                    mix = nonZeros == 3 ? 0.95 : 0.70;
                    break;
            }
        }
        else
        {
            mix = 0.627;
        }

        double refined = 2 * sum - maxValue;
        refined = mix * refined + (1.0 - mix) * entropy;
        return entropy < refined ? refined : entropy;
    }
    /// <summary>
    /// Runs over rows rows of width pixels, starting at offset and stepping by stride, and counts
    /// the transformed blue byte of each pixel. The byte multipliers are reread as signed, so 200
    /// becomes -56. histogram needs at least 256 slots because every index is a byte. The two loops
    /// differ only in reading from the raw array or through the indexer.
    /// </summary>
    public static void FillSignedHistogram(IIndexedValues values, int offset, int stride, int width, int rows, byte firstMultiplier, byte secondMultiplier, int[] histogram)
    {
        sbyte first = (sbyte)firstMultiplier;
        sbyte second = (sbyte)secondMultiplier;
        int[] data = StreamHelper.GetInt32Array(ref values);
        if (data != null)
        {
            // rows counts down the parameter's own copy. offset advances by stride after each row,
            // so positions past width in a row are never read.
            while (rows-- > 0)
            {
                int column = 0;
                while (column < width)
                {
                    histogram[TransformBlue(first, second, data[offset + column])]++;
                    ++column;
                }

                offset += stride;
            }

            return;
        }

        while (rows-- > 0)
        {
            int column = 0;
            while (column < width)
            {
                histogram[TransformBlue(first, second, values[offset + column])]++;
                ++column;
            }

            offset += stride;
        }
    }
    /// <summary>
    /// Uses the same row and stride traversal as FillSignedHistogram, but counts the transformed
    /// red byte of each pixel.
    /// </summary>
    public static void FillUnsignedHistogram(IIndexedValues values, int offset, int stride, int width, int rows, byte multiplier, int[] histogram)
    {
        sbyte signedMultiplier = (sbyte)multiplier;
        int[] data = StreamHelper.GetInt32Array(ref values);
        if (data != null)
        {
            while (rows-- > 0)
            {
                int column = 0;
                while (column < width)
                {
                    histogram[TransformRed(signedMultiplier, data[offset + column])]++;
                    ++column;
                }

                offset += stride;
            }

            return;
        }

        while (rows-- > 0)
        {
            int column = 0;
            while (column < width)
            {
                histogram[TransformRed(signedMultiplier, values[offset + column])]++;
                ++column;
            }

            offset += stride;
        }
    }
    /// <summary>
    /// Over 256 symbols, subtracts the bit cost of each nonzero first count and of each nonzero
    /// first+second sum, then adds the bit costs of both totals. The result is the cost of first
    /// alone plus the cost of the merged histogram. Both arrays need at least 256 entries.
    /// </summary>
    public static double ComputeHistogramCost(int[] first, int[] second)
    {
        double entropy = 0;
        int firstSum = 0;
        int combinedSum = 0;
        int symbol;
        int combined;
        int count;
        for (symbol = 0; symbol < 256; ++symbol)
        {
            count = first[symbol];
            combined = count + second[symbol];
            if (count != 0)
            {
                firstSum += count;
                entropy -= ComputeBitCost(count);
                combinedSum += combined;
                entropy -= ComputeBitCost(combined);
            }
            else if (combined != 0)
            {
                combinedSum += combined;
                entropy -= ComputeBitCost(combined);
            }
        }

        // The bit cost of the first total is narrowed to float before being added.
        entropy += (float)ComputeBitCost(firstSum) + ComputeBitCost(combinedSum);
        return entropy;
    }
    /// <summary>
    /// Weights counts[offset + index + 2] by index &gt;&gt; 1 for index from 2 through length - 3,
    /// which reads elements up to offset + length - 1. Example: length 8 visits index 2..5 with
    /// weights 1, 1, 2, 2 on positions offset+4..offset+7. A length of 4 or less returns 0.
    /// </summary>
    public static double ComputeLinearWeightedCost(long[] counts, int offset, int length)
    {
        double cost = 0;
        int index = 2;
        while (index < length - 2)
        {
            cost += (index >> 1) * counts[offset + index + 2];
            ++index;
        }

        return cost;
    }
    /// <summary>
    /// Applies the same weighting to the element-wise sum of the two ranges, with each pair sum
    /// truncated to int.
    /// </summary>
    public static double ComputeLinearWeightedPairCost(long[] first, int firstOffset, long[] second, int secondOffset, int length)
    {
        double cost = 0;
        int index = 2;
        while (index < length - 2)
        {
            var combined = (int)(first[firstOffset + index + 2] + second[secondOffset + index + 2]);
            cost += (index >> 1) * combined;
            ++index;
        }

        return cost;
    }
    /// <summary>
    /// Values below 256 come straight from StaticTables.fmxi; larger ones go through
    /// ComputeLog2Cost.
    /// </summary>
    public static double ComputeLogCost(long value)
    {
        if (value >= 256)
            return ComputeLog2Cost(value);

        return StaticTables.fmxi[value];
    }
    /// <summary>
    /// Below 65536, halves the value until it can index the table, always at least once, counting
    /// the halvings in shift and doubling mask alongside. It then adds shift to the table entry.
    /// From 4096 up, the shifted-away bits (original &amp; (mask - 1)) add a correction of (23 *
    /// dropped) &gt;&gt; 4, divided by original. At 65536 and above it uses the natural log scaled
    /// to base 2.
    /// </summary>
    public static double ComputeLog2Cost(long value)
    {
        var tableSize = StaticTables.fmxi.Length;
        if (value < 65536)
        {
            int shift = 0, mask = 1;
            long original = value;
            do
            {
                ++shift;
                value >>= 1;
                mask <<= 1;
            } while (value >= tableSize);

            var result = StaticTables.fmxi[value] + shift;
            if (original >= 4096)
            {
                int correction = (int)(23L * (original & mask - 1) >> 4);
                result += (double)correction / original;
            }

            return result;
        }

        return 1.4426950408889634 * Math.Log(value);
    }
    /// <summary>
    /// Only the low 28 bits of value are kept, so larger counts wrap. Values below 256 use
    /// StaticTables.fmxj rounded to 7 decimals, and larger values go to ComputeLargeBitCost.
    /// </summary>
    public static double ComputeBitCost(long value)
    {
        value &= 0x0FFFFFFF;
        if (value >= 256)
            return ComputeLargeBitCost(value);
        return Math.Round(StaticTables.fmxj[value], 7);
    }
    /// <summary>
    /// Below 65536, reduces value as ComputeLog2Cost does and returns original * (table entry +
    /// shift) plus the dropped-bit correction, narrowed to float and passed to
    /// MathHelpers.RoundSix. Larger values return value times its natural log scaled to base 2,
    /// narrowed to float.
    /// </summary>
    public static double ComputeLargeBitCost(long value)
    {
        var tableSize = StaticTables.fmxi.Length;
        if (value < 65536)
        {
            int shift = 0, mask = 1, correction = 0;
            long original = value;
            do
            {
                ++shift;
                value >>= 1;
                mask <<= 1;
            } while (value >= tableSize);

            correction = (int)(23L * (original & mask - 1) >> 4);
            double logValue = (float)StaticTables.fmxi[value];
            return MathHelpers.RoundSix((float)(original * (logValue + shift) + correction));
        }

        return (float)(1.4426950408889634 * value * Math.Log(value));
    }
    /// <summary>
    /// Adds GetBaseCost to fixed weights on the RunStats counters. As filled by BuildRunStats,
    /// fcjt()[z] counts runs longer than 3 of zero (z=0) or nonzero (z=1) values. fcjv()[z][l] sums
    /// the lengths of short (l=0) or long (l=1) runs.
    /// </summary>
    public static double ComputeRunStatsCost(RunStats stats)
    {
        double cost = GetBaseCost() + (stats.fcjt()[0] * 1.5625 + 0.234375 * stats.fcjv()[0][1]) + (stats.fcjt()[1] * 2.578125 + 0.703125 * stats.fcjv()[1][1]) + 1.796875 * stats.fcjv()[0][0] + 3.28125 * stats.fcjv()[1][0];
        return cost;
    }
    /// <summary>
    /// Returns the entropy cost plus the run cost of the element-wise sum of two histograms over
    /// length entries.
    /// </summary>
    public static double ComputePairCost(long[] first, long[] second, int length)
    {
        var entropyCost = ComputePairedSparseCost(first, second, length);
        double runCost = ComputeRunPairCost(first, second, length);
        double total = entropyCost + runCost;
        return total;
    }
    /// <summary>
    /// Copies length values starting at offset into a fresh array so that BuildRunStats can index
    /// from 0.
    /// </summary>
    public static double ComputeRunCostFromArray(long[] values, int offset, int length)
    {
        var window = new long[length];
        Array.Copy(values, offset, window, 0, length);
        var stats = BuildRunStats(window, length);
        var cost = ComputeRunStatsCost(stats);
        return cost;
    }
    public static double ComputeRunPairCost(long[] first, long[] second, int length)
    {
        var stats = BuildPairRunStats(first, second, length);
        double cost = ComputeRunStatsCost(stats);
        return cost;
    }
    /// <summary>
    /// previous starts at 4294967295, so the first sum opens a run unless it equals that value.
    /// Each change of sum closes the run before it; the counter row is picked by whether the run
    /// value is nonzero, and runs longer than 3 count as long. Example: sums 0,0,0,0,5 give
    /// fcjt()[0] += 1 and fcjv()[0][1] += 4, then fcjv()[1][0] += 1 for the single 5. Length 0
    /// yields empty stats.
    /// </summary>
    public static RunStats BuildPairRunStats(long[] first, long[] second, int length)
    {
        var stats = new RunStats();
        int runLength = 0;
        long previous = 4294967295L;
        for (int i = 0; i < length; i++)
        {
            long combined = first[i] + second[i];
            if (combined != previous)
            {
                if (runLength > 0)
                {
                    int nonZero = Convert.ToInt32(previous != 0);
                    int isLong = Convert.ToInt32(runLength > 3);
                    stats.fcjt()[nonZero] += isLong;
                    stats.fcjv()[nonZero][isLong] += runLength;
                }
                runLength = 0;
                previous = combined;
            }
            ++runLength;
        }
        // Records the last run, which the loop never closes.
        if (runLength > 0)
        {
            int nonZero = Convert.ToInt32(previous != 0);
            int isLong = Convert.ToInt32(runLength > 3);
            stats.fcjt()[nonZero] += isLong;
            stats.fcjv()[nonZero][isLong] += runLength;
        }

        return stats;
    }
    /// <summary>
    /// Compares each value with the next one and records the run ending at i on every change, with
    /// the same rules as BuildPairRunStats. Needs length of at least 1, because the final block
    /// reads values[i] with i = length - 1 after the loop.
    /// </summary>
    public static RunStats BuildRunStats(long[] values, int length)
    {
        int runLength = 0;
        var stats = new RunStats();
        int i;
        for (i = 0; i < length - 1; ++i)
        {
            ++runLength;
            if (values[i] != values[i + 1])
            {
                int nonZero = Convert.ToInt32(values[i] != 0);
                int isLong = Convert.ToInt32(runLength > 3);
                stats.fcjt()[nonZero] += isLong;
                stats.fcjv()[nonZero][isLong] += runLength;
                runLength = 0;
            }
        }
        // Counts the last element into the open run before that run is recorded.
        ++runLength;
        {
            int nonZero = Convert.ToInt32(values[i] != 0);
            int isLong = Convert.ToInt32(runLength > 3);
            stats.fcjt()[nonZero] += isLong;
            stats.fcjv()[nonZero][isLong] += runLength;
        }

        return stats;
    }
    /// <summary>
    /// Supplies the constant term of every run cost, 47.9.
    /// </summary>
    public static double GetBaseCost()
    {
        return 57 - 9.1;
    }
    /// <summary>
    /// Replaces red and blue with their difference from green modulo 256, keeping alpha and green
    /// through the 0xff00ff00 mask. Example: 0xFF102030 has green 0x20, so red becomes 0xF0 and
    /// blue 0x10, giving 0xFFF02010.
    /// </summary>
    public static void ApplySubtractGreenTransform(IIndexedValues pixels, int offset, int count)
    {
        for (int i = 0; i < count; i++)
        {
            int argb = pixels[offset + i];
            int green = (argb >> 8) & 255;
            // Subtraction binds before &, so this computes (red - green) & 255.
            int red = ((argb >> 16) & 255) - green & 255;
            int blue = ((argb & 255) - green) & 255;
            pixels[offset + i] = (int)(argb & 0xff00ff00 | (red << 16) | blue);
        }
    }

    /// <summary>
    /// Rewrites each pixel's red and blue using LosslessDecoder.ColorTransformDelta. Red loses the
    /// delta for multipliers.Blue with green. Blue loses the deltas for multipliers.Green with
    /// green and for multipliers.Red with the original red. Each result keeps only its low byte,
    /// and alpha and green pass through unchanged.
    /// </summary>
    public static void ApplyCrossColorTransform(ColorBytes multipliers, IIndexedValues pixels, int offset, int count)
    {
        for (int i = 0; i < count; i++)
        {
            var argb = pixels[offset + i];
            // These shifted values still hold higher channels; the sbyte casts and 0xFF masks
            // below reduce them to single bytes.
            int green = argb >> 8;
            int red = argb >> 16;
            long newRed = 0xFFFFFFFF & red;
            long newBlue = (0xFFFFFFFF & argb);
            newRed -= LosslessDecoder.ColorTransformDelta((sbyte)multipliers.Blue, (sbyte)green);
            newRed &= 0xFF;
            newBlue -= LosslessDecoder.ColorTransformDelta((sbyte)multipliers.Green, (sbyte)green);
            newBlue -= LosslessDecoder.ColorTransformDelta((sbyte)multipliers.Red, (sbyte)red);
            newBlue &= 0xFF;
            pixels[offset + i] = (int)(argb & 0xff00ff00 | (newRed << 16) | newBlue);
        }
    }
    /// <summary>
    /// Returns the blue channel minus both deltas; the byte cast keeps the low 8 bits, so the
    /// result wraps modulo 256.
    /// </summary>
    static byte TransformBlue(sbyte greenMultiplier, sbyte redMultiplier, int argb)
    {

        return (byte)((long)argb -
                     LosslessDecoder.ColorTransformDelta(greenMultiplier, (sbyte)(argb >> 8)) -
                     LosslessDecoder.ColorTransformDelta(redMultiplier, (sbyte)(argb >> 16)));
    }
    /// <summary>
    /// Returns the red channel minus the green delta, wrapping modulo 256 through the byte cast.
    /// </summary>
    static byte TransformRed(sbyte greenMultiplier, int argb)
    {
        return (byte)(((long)(argb >> 16)) -
                      LosslessDecoder.ColorTransformDelta(greenMultiplier, (sbyte)(argb >> 8)));
    }
}
