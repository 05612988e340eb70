/// <summary>
/// Tests a dictionary against a minimum entry count: with a minimum of 3, two entries fail and
/// three pass. A minimum of zero sets isNullAllowed instead, and then IsSatisfied always returns
/// false.
/// </summary>
internal sealed class MinimumCountRule<T0, T1> : Dictionaries.FontCache<T0, T1> where T1 : class
{
    public MinimumCountRule(int minimumCount)
    {
        this.minimumCount = minimumCount;
        if (minimumCount == 0)
        {
            this.isNullAllowed = true;
        }
    }

    protected override bool IsSatisfied(SynchronizedDictionary<T0, T1> map)
    {
        if (this.isNullAllowed)
        {
            return false;
        }
        return map.Count >= this.minimumCount;
    }

    private readonly bool isNullAllowed;

    protected int minimumCount;
}
