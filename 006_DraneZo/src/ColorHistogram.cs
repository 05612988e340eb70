/*
 * Counts encoded values into five histograms and prices them with Metrics2's cost functions. Build
 * sets Level, Reset sizes the arrays from it, and FeedPixels passes each value to RecordPixel.
 * RefreshStats must run before merging, because it fills Cost, its Bias, Scale and Weight parts,
 * and Signature. TryMerge then combines two histograms into this one only when TryAccumulate's
 * early-exit price stays within both Costs plus a threshold, such as one from GetThreshold.
 */
using System;

internal sealed class ColorHistogram
{
    public ColorHistogram(int level)
    {
        Initialize(level);
    }

    internal long[] HueCounts { get; private set; }

    /// <summary>
    /// Baseline read by TryMerge and ComputeCostAgainst; RefreshStats sets it to the five arrays'
    /// summed costs.
    /// </summary>
    internal double Cost { get; set; }

    internal long[] SatCounts { get; private set; }

    /// <summary>
    /// Weight, Scale and Bias are the SatCounts, ValueCounts and LumaCounts parts of Cost, and they
    /// feed the error buckets.
    /// </summary>
    internal double Weight { get; private set; }

    internal long[] ChromaCounts { get; private set; }

    /// <summary>
    /// Has CountSlots(Level) slots: 0 to 255 by byte, 256 to 279 by decoded code, and simple values
    /// from 280.
    /// </summary>
    internal long[] LumaCounts { get; private set; }

    internal double Bias { get; private set; }

    internal int Level { get; private set; }

    internal long[] ValueCounts { get; private set; }

    internal double Scale { get; private set; }

    internal int Signature { get; private set; }

    public static int CountSlots(int level)
    {
        // Level 0 or below gives 280 slots; level 3 gives 280 + 8 = 288.
        return 280 + (level > 0 ? 1 << level : 0);
    }

    public void Accumulate(ColorHistogram first, ColorHistogram second)
    {
        // All three histograms must share first's Level, or the luma loop runs past a shorter
        // array.
        int slots = CountSlots(first.Level);

        if (second != this)
        {
            for (int i = 0; i < slots; i++)
            {
                LumaCounts[i] = first.LumaCounts[i] + second.LumaCounts[i];
            }

            for (int i = 0; i < 40; i++)
            {
                ChromaCounts[i] = first.ChromaCounts[i] + second.ChromaCounts[i];
            }

            for (int i = 0; i < 256; i++)
            {
                ValueCounts[i] = first.ValueCounts[i] + second.ValueCounts[i];
                SatCounts[i] = first.SatCounts[i] + second.SatCounts[i];
                HueCounts[i] = first.HueCounts[i] + second.HueCounts[i];
            }

            return;
        }

        for (int i = 0; i < slots; i++)
        {
            LumaCounts[i] += first.LumaCounts[i];
        }

        for (int i = 0; i < 40; i++)
        {
            ChromaCounts[i] += first.ChromaCounts[i];
        }

        for (int i = 0; i < 256; i++)
        {
            ValueCounts[i] += first.ValueCounts[i];
            SatCounts[i] += first.SatCounts[i];
            HueCounts[i] += first.HueCounts[i];
        }
    }

    public double TryMerge(ColorHistogram first, ColorHistogram second, double threshold)
    {
        double cost = 0d;
        double combinedCost = first.Cost + second.Cost;
        // The limit is both separate costs plus the threshold, so costs 10 and 5 with threshold 1
        // allow a merged price up to 16.
        threshold += combinedCost;

        if (first.TryAccumulate(second, threshold, ref cost))
        {
            Accumulate(first, second);
            Cost = cost;
            Level = first.Level;
            Signature = first.Signature == second.Signature ? first.Signature : -1;
        }

        // A negative result means merging is cheaper; on rejection, cost is only the partial sum
        // at the point where TryAccumulate stopped, e.g. 17 - 15 = 2.
        return cost - combinedCost;
    }

    public void RecordPixel(TypedValue value)
    {
        // A long value spreads its four bytes over four arrays, from byte 3 in HueCounts down to
        // byte 0 in SatCounts.
        if (value.IsLong())
        {
            HueCounts[value.GetByteAt(3)]++;
            ValueCounts[value.GetByteAt(2)]++;
            LumaCounts[value.GetByteAt(1)]++;
            SatCounts[value.GetByteAt(0)]++;
            return;
        }

        if (value.IsSimple())
        {
            // AsInt must be below 1 << Level, because slots past 279 exist only when Level is
            // positive.
            int slot = 280 + value.AsInt();
            LumaCounts[slot]++;
            return;
        }

        int code, extraBits;
        BitPairTables.DecodeIndex(value.GetFlags(), out code, out extraBits);
        // Both decoded codes must stay below 24 and 40 to remain in their bands.
        LumaCounts[256 + code]++;
        BitPairTables.DecodeIndex(value.ToInt(), out code, out extraBits);
        ChromaCounts[code]++;
    }

    public void Reset()
    {
        HueCounts = new long[256];
        SatCounts = new long[256];
        ValueCounts = new long[256];
        ChromaCounts = new long[40];
        // Sized from the current Level, so Level must be set before Reset runs.
        LumaCounts = new long[CountSlots(Level)];
        Cost = 0d;
        Weight = 0d;
        Bias = 0d;
        Scale = 0d;
        Signature = 0;
    }

    public void CopyTo(ref ColorHistogram target)
    {
        // The caller's reference is replaced with a new histogram, and the object it held before
        // is not written.
        target = new ColorHistogram(Level);
        Array.Copy(LumaCounts, target.LumaCounts, target.LumaCounts.Length);
        Array.Copy(HueCounts, target.HueCounts, target.HueCounts.Length);
        Array.Copy(ValueCounts, target.ValueCounts, target.ValueCounts.Length);
        Array.Copy(SatCounts, target.SatCounts, target.SatCounts.Length);
        Array.Copy(ChromaCounts, target.ChromaCounts, target.ChromaCounts.Length);
        target.Cost = Cost;
        target.Weight = Weight;
        target.Bias = Bias;
        target.Scale = Scale;
        target.Signature = Signature;
    }

    public void Build(ChunkedWriter source, int level)
    {
        if (level >= 0)
        {
            Level = level;
        }

        Reset();
        FeedPixels(source);
    }

    public double ComputeTotalCost()
    {
        int signature;
        return EntropyCost(LumaCounts, CountSlots(Level), out signature)
            + EntropyCost(ValueCounts, 256, out signature)
            + EntropyCost(SatCounts, 256, out signature)
            + EntropyCost(HueCounts, 256, out signature)
            + EntropyCost(ChromaCounts, 40, out signature)
            + Metrics2.efas(LumaCounts, 256, 24)
            + Metrics2.efas(ChromaCounts, 0, 40);
    }

    public int ComputeWeightedError(BoundsTracker bounds)
    {
        // Packs three bucket indices as base-4 digits: Weight against Z lowest, Scale against Y
        // times 4, Bias against X times 16.
        return Bucket(bounds.GetMaxZ(), bounds.GetMinZ(), Weight)
            + 4 * Bucket(bounds.GetMaxY(), bounds.GetMinY(), Scale)
            + 16 * Bucket(bounds.GetMaxX(), bounds.GetMinX(), Bias);
    }

    public int ComputeBaseError(BoundsTracker bounds)
    {
        return Bucket(bounds.GetMaxX(), bounds.GetMinX(), Bias);
    }

    public static double GetThreshold(int size, int quality)
    {
        // Quality 90 or above keeps 0.16; otherwise, for example, size 600 and quality 40 give
        // 0.16 / 2 / 2 / 2 = 0.02.
        double threshold = 0.16;

        if (quality >= 90)
        {
            return threshold;
        }

        if (size > 256)
        {
            threshold /= 2d;
        }

        if (size > 512)
        {
            threshold /= 2d;
        }

        if (size > 1024)
        {
            threshold /= 2d;
        }

        if (quality <= 50)
        {
            threshold /= 2d;
        }

        return threshold;
    }

    public bool TryAccumulate(ColorHistogram other, double limit, ref double cost)
    {
        // Adds onto the caller's cost in a fixed order and checks the limit after each group, so a
        // rejection stops early.
        cost = cost + Metrics2.efaz(LumaCounts, other.LumaCounts, CountSlots(Level));
        cost = cost + Metrics2.efat(LumaCounts, 256, other.LumaCounts, 256, 24);
        if (cost > limit)
        {
            return false;
        }

        cost = cost + Metrics2.efaz(ValueCounts, other.ValueCounts, 256);
        if (cost > limit)
        {
            return false;
        }

        cost = cost + Metrics2.efaz(SatCounts, other.SatCounts, 256);
        if (cost > limit)
        {
            return false;
        }

        cost = cost + Metrics2.efaz(HueCounts, other.HueCounts, 256);
        if (cost > limit)
        {
            return false;
        }

        cost = cost + Metrics2.efaz(ChromaCounts, other.ChromaCounts, 40);
        cost = cost + Metrics2.efat(ChromaCounts, 0, other.ChromaCounts, 0, 40);
        if (cost > limit)
        {
            return false;
        }

        return true;
    }

    public double ComputeCostAgainst(ColorHistogram other, double limit)
    {
        // Starting at -Cost yields the price beyond this histogram's own; the ignored bool allows
        // a partial result.
        double cost = -Cost;
        TryAccumulate(other, limit, ref cost);
        return cost;
    }

    public void FeedPixels(ChunkedWriter source)
    {
        ListCursor cursor = new ListCursor(source);
        while (cursor.TryMoveNext())
        {
            RecordPixel(cursor.GetCurrent());
            cursor.Advance();
        }
    }

    public void RefreshStats()
    {
        int hueSignature = 0;
        int valueSignature = 0;
        int satSignature = 0;
        double hueCost = EntropyCost(HueCounts, 256, out hueSignature);
        int unused;
        double chromaCost = EntropyCost(ChromaCounts, 40, out unused) + Metrics2.efas(ChromaCounts, 0, 40);
        int slots = CountSlots(Level);
        Bias = EntropyCost(LumaCounts, slots, out unused) + Metrics2.efas(LumaCounts, 256, 24);
        Scale = EntropyCost(ValueCounts, 256, out valueSignature);
        Weight = EntropyCost(SatCounts, 256, out satSignature);
        Cost = Bias + Scale + Weight + hueCost + chromaCost;

        // A -1 from any of the three makes the OR -1, so the whole Signature becomes -1.
        if ((hueSignature | valueSignature | satSignature) == -1)
        {
            Signature = -1;
            return;
        }

        Signature = hueSignature << 24 | valueSignature << 16 | satSignature;
    }

    private static int Bucket(double start, double end, double value)
    {
        // The 1e-06 avoids division by zero for a zero-width range; start 0, end 10, value 5 gives
        // (int)(20 / 10.000001) = 1.
        double range = end - start + 1e-06;
        double offset = value - start;
        return (int)(4d * offset / range);
    }

    private static double EntropyCost(long[] counts, int length, out int signature)
    {
        return Metrics2.efam(counts, length, out signature) + Metrics2.efba(counts, 0, length);
    }

    private void Initialize(int level)
    {
        Level = level;
        Reset();
    }
}
