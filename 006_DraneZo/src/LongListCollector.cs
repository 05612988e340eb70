/*
 * Gathers longs in call order, duplicates included. It hands back its own list rather than a copy
 * as the holder's value, so later Add calls show through.
 */
using System.Collections.Generic;

internal sealed class LongListCollector : ValueHolder25<IEnumerable<long>>
{
    private List<long> _values = new List<long>();

    public LongListCollector(DocumentSession2 xs)
        : base(xs)
    {
    }

    public void Add(long pattern)
    {
        _values.Add(pattern);
    }

    /// <see cref="ValueHolder25{T}.GetValue"/>
    public override IEnumerable<long> GetValue()
    {
        return _values;
    }
}
