/// <summary>
/// Tallies how often formula values are used, measured against a limit. Five preset values (a
/// number zero, the null marker, true, false and the default error) each have a UsageCounter in a
/// Hashtable, and a zero number that misses the lookup is counted under NumberValue.Zero. SelectKey
/// chooses the value that later Tick and AddTicks calls charge, RecordKey counts one use directly,
/// and GetMostUsed compares the counters. total grows on every counted use, whether the value is
/// tracked or not.
/// </summary>
internal sealed class CallCounter
{
    private int limit;
    private int total;
    /// <summary>
    /// Negative while the selected value has a counter, so ticks go to currentCounter; otherwise it
    /// sums ticks for an untracked value, which no counter records.
    /// </summary>
    private int runLength;
    private UsageCounter numberCounter;
    private UsageCounter currentCounter;
    private System.Collections.Hashtable counters;
    public CallCounter(int maximum)
    {
        limit = maximum;
        total = 0;
        runLength = 0;
        numberCounter = new UsageCounter();
        counters = new System.Collections.Hashtable(8);
        counters.Add(NumberValue.Zero, numberCounter);
        counters.Add(NullTypeMarker.NullRef, new UsageCounter());
        counters.Add(BoolValue.TrueInstance, new UsageCounter());
        counters.Add(BoolValue.FalseInstance, new UsageCounter());
        counters.Add(ErrorValue.Default, new UsageCounter());
    }
    public bool IsExhausted()
    {
        // With a limit of zero or less this is true from the start.
        return total >= limit;
    }
    public int GetLimit()
    {
        return limit;
    }
    public FormulaValue2 SelectKey(FormulaValue2 value)
    {
        currentCounter = (UsageCounter)counters[value];
        if (currentCounter != null)
        {
            runLength = -1;
        }
        else if (value.IsNumber() && ((NumberValue)value).IsZero())
        {
            // A zero number that missed the table lookup is mapped onto the preset zero counter,
            // and the preset zero is returned so callers keep using that key.
            currentCounter = numberCounter;
            runLength = -1;
            return NumberValue.Zero;
        }
        else
        {
            runLength = 0;
        }
        return value;
    }
    public void Tick()
    {
        total++;
        if (runLength < 0)
        {
            currentCounter.Count++;
            return;
        }
        runLength++;
    }
    public void AddTicks(int ticks)
    {
        total += ticks;
        if (runLength < 0)
        {
            currentCounter.Count += ticks;
            return;
        }
        runLength += ticks;
    }
    public FormulaValue2 RecordKey(FormulaValue2 value)
    {
        total++;
        object counter = counters[value];
        if (counter != null)
        {
            ((UsageCounter)counter).Count++;
        }
        else if (value.IsNumber() && ((NumberValue)value).IsZero())
        {
            numberCounter.Count++;
            return NumberValue.Zero;
        }
        return value;
    }
    public int GetCount(FormulaValue2 value)
    {
        // Unlike SelectKey and RecordKey, no zero remapping happens here, so a zero that misses
        // the lookup reports 0.
        object counter = counters[value];
        if (counter != null)
        {
            return ((UsageCounter)counter).Count;
        }
        return 0;
    }
    public FormulaValue2 GetMostUsed()
    {
        FormulaValue2 result = null;
        UsageCounter best;
        // When the selected value is tracked, its counter is the baseline and the result stays
        // null unless another counter is strictly larger; otherwise the null marker is both
        // baseline and fallback result.
        if (runLength < 0)
        {
            best = currentCounter;
        }
        else
        {
            result = NullTypeMarker.NullRef;
            best = (UsageCounter)counters[result];
        }
        foreach (object key in counters.Keys)
        {
            UsageCounter counter = (UsageCounter)counters[key];
            // The comparison is strictly greater, so on a tie the earlier winner stays; because
            // Hashtable order is unspecified, equal counts may resolve either way.
            if (counter.Count > best.Count)
            {
                result = (FormulaValue2)key;
                best = counter;
            }
        }
        return result;
    }
}
