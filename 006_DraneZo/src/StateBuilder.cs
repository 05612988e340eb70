/*
 * Gathers SvgNumber values into an SvgNumberList and wraps the list with its update function as an
 * AnimatedNumberList3.
 */
using System;

internal sealed class StateBuilder : ListAggregator<AnimatedNumberList3, SvgNumberList, SvgNumber>
{
    /// <summary>
    /// The starting accumulator is a new, empty list.
    /// </summary>
    protected override SvgNumberList CreateAccumulator()
    {
        return new SvgNumberList();
    }

    protected override AnimatedNumberList3 Combine(SvgNumberList list, Func<SvgNumberList, SvgNumberList> update)
    {
        var result = list;
        return new AnimatedNumberList3(result, update);
    }
}
