/*
 * Defines eight fixed size tiers from 25 down to 5, each with a label, and maps a positive ratio
 * to a smaller tier size. GetAll returns the tiers from largest to smallest.
 */
using System;
using System.Collections.Generic;

internal sealed class SizeTier
{
    public static SizeTier Highest = new SizeTier("internal0", 25);

    public static SizeTier High = new SizeTier("internal1", 20);

    public static SizeTier Upper = new SizeTier("internal2", 17);

    public static SizeTier Middle = new SizeTier("internal3", 14);

    public static SizeTier Normal = new SizeTier("internal4", 12);

    public static SizeTier Low = new SizeTier("internal5", 10);

    public static SizeTier Lower = new SizeTier("internal6", 9);

    public static SizeTier Lowest = new SizeTier("internal7", 5);

    /// <summary>
    /// Declared after the tiers so that, because static initializers run in textual order, each
    /// tier already exists when the array is filled.
    /// </summary>
    private static readonly SizeTier[] all = new SizeTier[] { Highest, High, Upper, Middle, Normal, Low, Lower, Lowest };

    public static IEnumerable<SizeTier> GetAll()
    {
        return all;
    }

    public static float ClassifyTier(float textWidthRatio)
    {
        // Any value at or below zero throws. Otherwise the result trails the input by one or two
        // tiers: up to 10 gives 5, up to 12 gives 9, up to 14 gives 10, up to 17 gives 12, up to
        // 20 gives 14, and above 20 gives 17. For 13 the result is 10.
        if (textWidthRatio <= 0)
        {
            throw new ArgumentException("width can't be zero");
        }
        else if (textWidthRatio <= Lower.GetSize())
        {
            return Lowest.GetSize();
        }
        else if (textWidthRatio <= Low.GetSize())
        {
            return Lowest.GetSize();
        }
        else if (textWidthRatio <= Normal.GetSize())
        {
            return Lower.GetSize();
        }
        else if (textWidthRatio <= Middle.GetSize())
        {
            return Low.GetSize();
        }
        else if (textWidthRatio <= Upper.GetSize())
        {
            return Normal.GetSize();
        }
        else if (textWidthRatio <= High.GetSize())
        {
            return Middle.GetSize();
        }
        else
        {
            return Upper.GetSize();
        }
    }
    
    public string GetLabel()
    {
        return this.label;
    }

    public int GetSize()
    {
        return this.size;
    }

    private SizeTier(string name, int number)
    {
        this.label = name;
        this.size = number;
    }

    private readonly string label;
    private readonly int size;
}
