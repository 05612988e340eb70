/*
 * Consumes integer-keyed dictionaries of either IOutputProvider or IOffsetProvider values.
 */
using System.Collections.Generic;

internal interface IMapConsumer
{
    void Consume(Dictionary<int, IOutputProvider> map);

    /// <summary>
    /// Dictionary type arguments are invariant, so a Dictionary&lt;int, IOutputProvider&gt; never
    /// binds to this overload; the argument's static type decides which Consume runs.
    /// </summary>
    void Consume(Dictionary<int, IOffsetProvider> map);
}
