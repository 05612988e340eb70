/*
 * Supplies ListAggregator with an empty LengthList accumulator and combines it with the given
 * function into an AnimatedLengthList.
 */
using System;

internal sealed class PairCreator : ListAggregator<AnimatedLengthList, LengthList, LengthValue>
{
    protected override LengthList CreateAccumulator() { return new LengthList(); }
    protected override AnimatedLengthList Combine(LengthList inner, System.Func<LengthList, LengthList> rent) {
        return new AnimatedLengthList(inner, rent);
    }
}
