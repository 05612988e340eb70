/*
 * Turns symbol histograms into cost tables and uses them to price a literal or cache-hit choice at
 * a position. BuildTables must run first. It fills the main probabilities array, sized by the
 * constructor, plus four 256-entry byte tables and a 40-entry length table. The RelaxPrice
 * overloads then add a scaled cost to a base cost, and a position keeps the new cost only when it
 * is cheaper than the one already stored. Length and distance costs add a sub part on top of a
 * table entry.
 */
using System;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;

using Microsoft.Win32;

internal sealed class ProbabilityModel
{
    private readonly Double[] highByteCosts = new Double[0x100];
    private readonly Double[] lowByteCosts = new Double[0x100];
    private readonly Double[] lengthCosts = new Double[40];
    private readonly Double[] secondByteCosts = new Double[0x100];
    /// <summary>
    /// Shared by several lookups. Entries 0 to 255 price bits 8 to 15 of a literal pixel, while
    /// distance and cache costs read at offset 0x100 and beyond.
    /// </summary>
    private Double[] probabilities = null;
    private int bitCount = 0;

    public ProbabilityModel(long size)
    {
        this.SetProbabilities(new Double[size]);
    }

    internal Double[] GetProbabilities()
    {
        return this.probabilities;
    }

    private void SetProbabilities(Double[] value)
    {
        this.probabilities = value;
    }

    internal int GetBitCount()
    {
        return this.bitCount;
    }

    internal void SetBitCount(int value)
    {
        this.bitCount = value;
    }
    /// <summary>
    /// Reads the pixel at position. Unless alreadyStored is set, it first hands the symbols and
    /// position to sink.fldj. A cache hit costs the hashed key's cost times 0.68. A miss adds the
    /// pixel to the cache when useCache is set and costs its literal price times 0.82, so a repeat
    /// of the same pixel later becomes a hit. For example, baseCost 10 plus a literal cost of 20
    /// gives 10 + 16.4 = 26.4, stored as a Single with choice 1 only if costs[position] is larger.
    /// </summary>
    public void RelaxPrice(int[] symbols, SymbolSink sink, IntSet cache, int position, bool alreadyStored, bool useCache, Double baseCost, Single[] costs, Int16[] choices)
    {
        Double cost = baseCost;

        Int32 pixel = symbols[position];
        if (!alreadyStored)
        {
            sink.fldj(symbols, position);
        }
        if (useCache && cache.Contains(pixel))
        {
            Int32 extpix = (Int32)cache.Hash(pixel);
            cost += this.GetCacheCost(extpix) * 0.68;
        }
        else
        {
            if (useCache)
            {
                cache.Add(pixel);
            }
            cost += this.GetLiteralCost(pixel) * 0.82;
        }
        if (costs[position] > cost)
        {
            costs[position] = (Single)cost;
            choices[position] = 1;
        }
    }
    /// <summary>
    /// Same pricing as the array overload, but over SymbolBuffer, CostTable and ChoiceTable, and
    /// with fldk as the sink call.
    /// </summary>
    public void RelaxPrice(SymbolBuffer symbols, SymbolSink sink, IntSet cache, int position, bool alreadyStored, bool useCache, Double baseCost, CostTable costs, ChoiceTable choices)
    {
        Double cost = baseCost;

        Int32 pixel = symbols[position];
        if (!alreadyStored)
        {
            sink.fldk(symbols, position);
        }
        if (useCache && cache.Contains(pixel))
        {
            Int32 extpix = (Int32)cache.Hash(pixel);
            cost += this.GetCacheCost(extpix) * 0.68;
        }
        else
        {
            if (useCache)
            {
                cache.Add(pixel);
            }
            cost += this.GetLiteralCost(pixel) * 0.82;
        }
        if (costs[position] > cost)
        {
            costs[position] = (Single)cost;
            choices[position] = 1;
        }
    }
    /// <summary>
    /// Counts symbols from input with a FrequencyCounter built for bits, then converts five of its
    /// histograms into tables. The main table's entry count comes from ebuz applied to ebur. The
    /// method always returns true once the tables are built.
    /// </summary>
    public Boolean BuildTables(int bits, SymbolInput input)
    {
        FrequencyCounter hist2 = new FrequencyCounter(bits);
        hist2.ebvf(input, bits);

        ComputeCosts(FrequencyCounter.ebuz(hist2.ebur()), hist2.ebun(), this.GetProbabilities());
        ComputeCosts(0x100, hist2.ebut(), this.secondByteCosts);
        ComputeCosts(0x100, hist2.ebuh(), this.lowByteCosts);
        ComputeCosts(0x100, hist2.ebud(), this.highByteCosts);
        ComputeCosts(40, hist2.ebul(), this.lengthCosts);
        return true;
    }

    /// <summary>
    /// ciuk splits value into a table index and a sub amount. The result is that index's table
    /// entry plus sub.
    /// </summary>
    public Double GetLengthSymbolCost(int value)
    {
        int index, sub;
        SymbolSplitter.ciuk(value, out index, out sub);
        return this.lengthCosts[index] + sub;
    }

    /// <summary>
    /// Reads the probabilities entry at 0x100 plus the split index, then adds sub.
    /// </summary>
    public Double GetDistanceSymbolCost(int value)
    {
        int index, sub;
        SymbolSplitter.ciuk(value, out index, out sub);
        return this.GetProbabilities()[0x100 + index] + sub;
    }

    /// <summary>
    /// Reads only the first count entries of the histogram. When at most one entry is nonzero,
    /// costs goes to ArrayUtil.cfmx with 0.0 and nothing more is computed. Otherwise each entry
    /// becomes dlux(total) minus dlux(its count). For example, the histogram {4, 0, 4} has two
    /// distinct symbols and a total of 8, so entries 0 and 2 get dlux(8) - dlux(4) and entry 1 gets
    /// dlux(8) - dlux(0).
    /// </summary>
    private void ComputeCosts(int count, Int64[] histogram, Double[] costs)
    {
        Int64 total = 0,
            distinctTotal = 0;

        for (int i = 0; i < count; i++)
        {
            total += histogram[i];

            if (histogram[i] > 0)
            {
                distinctTotal++;
            }
        }

        if (distinctTotal <= 1)
        {
            ArrayUtil.cfmx<double>(costs, 0.0);
            return;
        }

        Double lgttl = LogMath.dlux(total);
        for (int i = 0; i < count; i++)
        {
            costs[i] = lgttl - LogMath.dlux(histogram[i]);
        }
    }
    /// <summary>
    /// Cache keys sit after the 24 entries that follow offset 0x100. For example, key 3 reads index
    /// 256 + 24 + 3 = 283.
    /// </summary>
    private Double GetCacheCost(int key)
    {
        int index = 0x100 + 24 + key;
        return this.GetProbabilities()[index];
    }
    /// <summary>
    /// Splits the pixel into four bytes and sums their costs. Bits 24 to 31 index highByteCosts,
    /// bits 16 to 23 index secondByteCosts, bits 8 to 15 index the start of probabilities, and bits
    /// 0 to 7 index lowByteCosts. For example, 0x11223344 uses the indexes 0x11, 0x22, 0x33 and
    /// 0x44.
    /// </summary>
    private Double GetLiteralCost(int pixel)
    {
        return (this.highByteCosts[(Byte)(pixel >> 24)]
               + this.secondByteCosts[(Byte)(pixel >> 16)]
               + this.GetProbabilities()[(Byte)(pixel >> 8)]
               + this.lowByteCosts[(Byte)(pixel)]);
    }
}
