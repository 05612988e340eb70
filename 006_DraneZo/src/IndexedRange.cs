/// <summary>
/// Abstract value table bounded by two integers, which GetCount and GetCapacity return unchanged.
/// Contains is true only for an index from the lower bound through the upper bound inclusive; for
/// example, bounds 2 and 5 accept 2 and 5 but reject 6. TryUpdate calls TrySetValue and, only when
/// that returns true, also calls SetValue.
/// </summary>
internal abstract class IndexedRange : IColorTable
{
    protected int _lowerBound;
    protected int _upperBound;
    public abstract double GetValue(int index);
    public abstract bool TrySetValue(int index, double value);
    protected abstract void SetValue(int index, double value);
    public abstract PdfObject[] GetEntries();
    protected IndexedRange(int lowerBound, int upperBound)
    {
        _lowerBound = lowerBound;
        _upperBound = upperBound;
    }
    public int GetCount()
    {
        return _lowerBound;
    }
    public int GetCapacity()
    {
        return _upperBound;
    }
    public bool TryUpdate(int index, double value)
    {
        if (!TrySetValue(index, value))
        {
            return false;
        }
        SetValue(index, value);
        return true;
    }
    public bool Contains(int index)
    {
        if (index >= this.GetCount())
        {
            if (index <= GetCapacity())
            {
                return true;
            }
        }
        return false;
    }
}
