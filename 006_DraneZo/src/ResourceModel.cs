/*
 * Abstract base that keeps scalar settings (rate, ratio, divisor, a bounds rectangle and an emit
 * context), a per-glyph table of value and bounds, and a pair table keyed by component indices.
 * Derived classes supply ComponentIndex, which maps glyphs to pair-table keys, plus ComputeScalar
 * and ApplyValue. The Scale methods divide a setting by the divisor and multiply by the argument,
 * reading through virtual getters so overrides change the result.
 */
using System.Collections.Generic;


internal abstract class ResourceModel : FontMetrics4
{
    private bool enabled;

    private BoundsRect2 quantity;


    private uint divisor;


    private double rate;

    private double ratio;


    private EmitContext2 factor;


    /// <summary>
    /// Keyed by the glyph's hash code, not the glyph, so glyphs with equal hash codes share one
    /// entry.
    /// </summary>
    internal Dictionary<int, ModulationState> entries;

    internal PairTable pairTable;


    internal abstract int ComponentIndex(Glyph glyph);

    public abstract double ComputeScalar(string name, double value);

    public abstract void ApplyValue(Glyph glyph, double value);


    /// <summary>
    /// Both tables start empty; other fields keep their defaults until set, so divisor starts at 0.
    /// </summary>
    internal ResourceModel()
    {
        entries = new Dictionary<int, ModulationState>();
        pairTable = new PairTable();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual double GetRate()
    {
        return rate;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetRate(double value)
    {
        rate = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual double GetRatio()
    {
        return ratio;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetRatio(double value)
    {
        ratio = value;
    }

    /// <summary>
    /// The View accessors forward to the plain ones, so overriding GetRatio alone also changes what
    /// ScaleByRatioView returns.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public virtual double GetRatioView()
    {
        return GetRatio();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetRatioView(double value)
    {
        SetRatio(value);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual double GetRateView()
    {
        return GetRate();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetRateView(double value)
    {
        SetRate(value);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual double GetZero()
    {
        return 0d;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual double GetZeroView()
    {
        return GetZero();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual BoundsRect2 GetQuantity()
    {
        return quantity;
    }

    internal virtual void SetQuantity(BoundsRect2 value)
    {
        quantity = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual EmitContext2 GetFactor()
    {
        return factor;
    }

    internal virtual void SetFactor(EmitContext2 value)
    {
        factor = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual uint GetDivisor()
    {
        return divisor;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetDivisor(uint value)
    {
        divisor = value;
    }

    /// <summary>
    /// Example: rate 6, divisor 4, value 2 gives (6/4)*2 = 3. The uint divisor converts to double,
    /// so divisor 0 yields infinity or NaN rather than an exception.
    /// </summary>
    public virtual double ScaleByRate(double value)
    {
        return (GetRate() / GetDivisor()) * value;
    }

    public virtual double ScaleByRatio(double value)
    {
        return (GetRatio() / GetDivisor()) * value;
    }

    public virtual double ScaleByRatioView(double value)
    {
        return (GetRatioView() / GetDivisor()) * value;
    }

    public virtual double ScaleByRateView(double value)
    {
        return (GetRateView() / GetDivisor()) * value;
    }

    public virtual double ScaleByZeroView(double value)
    {
        // GetZeroView returns 0 by default, so this gives 0 for a nonzero divisor and finite
        // value, and NaN with divisor 0.
        return (GetZeroView() / GetDivisor()) * value;
    }


    internal virtual void AddEntry(Glyph glyph, double value, BoundsRect2 bounds)
    {
        ModulationState state = new ModulationState();
        state.famp = value;
        state.Envelope = bounds;
        // The indexer replaces any earlier entry under the same hash code instead of throwing.
        entries[glyph.GetHashCode()] = state;
    }

    public virtual double GetEntryRate(Glyph glyph)
    {
        // A glyph with no entry reads as 0.
        return entries.TryGetValue(glyph.GetHashCode(), out ModulationState state) ? state.famp : 0d;
    }

    public virtual BoundsRect2 GetEntryQuantity(Glyph glyph)
    {
        BoundsRect2 result = null;
        int key = glyph.GetHashCode();
        if (entries.ContainsKey(key))
        {
            result = entries[key].Envelope;
        }
        // Falls back to the shared quantity both when no entry exists and when the entry's
        // Envelope is null.
        if (result == null)
        {
            result = GetQuantity();
        }
        return result;
    }

    internal virtual void Refresh()
    {
    }

    public virtual double GetPairValue(Glyph first, Glyph second)
    {
        // The row is found by the first glyph's index; a null row or a missing second index gives
        // 0.
        Dictionary<int, ScoredItem> row = pairTable[ComponentIndex(first)];
        if (row != null)
        {
            int index = ComponentIndex(second);
            if (row.ContainsKey(index))
            {
                return row[index].akdo;
            }
        }
        return 0d;
    }

    internal virtual void SetPairValue(Glyph first, Glyph second, double value)
    {
        ScoredItem item = new ScoredItem();
        // The item carries the second glyph's index as Rank and the value in akdo, the field
        // GetPairValue returns, and is added under the first glyph's index.
        item.Rank = ComponentIndex(second);
        item.akdo = value;
        pairTable.aoho(ComponentIndex(first), item);
    }
}
