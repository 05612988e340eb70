/// <summary>
/// Stores a current int metric plus minimum and maximum appliers, and inherits name composition
/// from ResourceNameBase. Callers can replace the current metric, but the minimum and maximum
/// setters are private, so only this class can assign them.
/// </summary>
internal sealed class CounterState : ResourceNameBase
{
    private MetricsBase<int> _current;
    private ValueApplier<int> _minimum;
    private ValueApplier<int> _maximum;

    public MetricsBase<int> GetCurrent()
    {
        return _current;
    }

    public void SetCurrent(MetricsBase<int> value)
    {
        _current = value;
    }

    public ValueApplier<int> GetMinimum()
    {
        return _minimum;
    }

    private void SetMinimum(ValueApplier<int> value)
    {
        _minimum = value;
    }

    public ValueApplier<int> GetMaximum()
    {
        return _maximum;
    }

    private void SetMaximum(ValueApplier<int> value)
    {
        _maximum = value;
    }
}
