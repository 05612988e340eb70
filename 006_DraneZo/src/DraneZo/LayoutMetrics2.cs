/*
 * Abstract base whose subclasses must supply an alignment, an index, a weight and a label through
 * abstract getters.
 */
#pragma warning disable 1591

namespace DraneZo;

internal abstract class LayoutMetrics2 : IMetricsBase
{
    public abstract LayoutAlign GetAlignment();

    public abstract int GetIndex();

    public abstract double GetWeight();

    public abstract string GetLabel();
}
