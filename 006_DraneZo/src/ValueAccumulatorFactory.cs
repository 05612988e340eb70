/*
 * Gives the base factory a fresh Accumulator as the starting state, and wraps a state with its
 * step function in an Aggregate.
 */
using System;

internal sealed class ValueAccumulatorFactory : AccumulatorFactoryBase<Aggregate, Accumulator, NumericValue>
{
    protected override Accumulator CreateState()
    {
        return new Accumulator();
    }

    protected override Aggregate CreateAggregate(Accumulator state, Func<Accumulator, Accumulator> next)
    {
        return new Aggregate(state, next);
    }
}
