/// <summary>
/// Scales a measurable term by a fixed weight. Measuring multiplies the term's result by the
/// weight, and a slot is that product truncated to an int. Equality and hashing use both the weight
/// and the term.
/// </summary>
internal sealed class WeightedValue : ElementBase9
{
    private double weight;

    private IMeasurable2 term;

    public IMeasurable2 Term()
    {
        return term;
    }

    public WeightedValue(double weight, IMeasurable2 term)
    {
        this.weight = weight;
        this.term = term;
    }

    /// <summary>
    /// A weight of 0.25 gives 25.
    /// </summary>
    internal double WeightPercent()
    {
        return weight * 100.0;
    }

    /// <summary>
    /// Always reports not ready, whatever the term is.
    /// </summary>
    public override bool IsReady()
    {
        return false;
    }

    public override double MeasureScale()
    {
        return MeasureScale((Argument2)null);
    }

    public override double MeasureScale(Argument2 argument)
    {
        try
        {
            // A LabelledItem thrown while measuring makes the weighted result 0.0 instead of
            // propagating.
            return weight * term.Measure(argument);
        }
        catch (LabelledItem)
        {
            return 0.0;
        }
    }

    public override string FormatPercent()
    {
        return (weight * 100.0).ToString() + StringDecoder2.GetString(1580711229);
    }

    public override int GetSlot()
    {
        // The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
        return (int)MeasureScale();
    }

    public override int GetSlot(Argument2 argument)
    {
        return (int)MeasureScale(argument);
    }

    public override string ToString()
    {
        return new global::System.Text.StringBuilder(GetType().Name)
            .Append(StringDecoder2.GetString(1579545784))
            .Append(weight)
            .Append(StringDecoder2.GetString(1579546441))
            .Append((object)term)
            .Append(']')
            .ToString();
    }

    public override int GetHashCode()
    {
        // Combines the two hashes with multiplier 31 from a start of 1, so an equal weight and
        // term give equal hashes.
        int prime = 31;
        int result = 1;
        result = prime * result + EqualityHelper.HashDouble(weight);
        result = prime * result + EqualityHelper.HashOf(term);
        return result;
    }

    public override bool Equals(object obj)
    {
        if (this == obj)
        {
            return true;
        }
        // Only another WeightedValue can compare equal; null or any other type gives false.
        WeightedValue other = obj as WeightedValue;
        if (other == null)
        {
            return false;
        }
        return EqualityHelper.DoublesEqual(weight, other.weight) && EqualityHelper.ObjectsEqual(term, other.term);
    }

    public override int GetCount()
    {
        return base.GetCount();
    }
}
