/*
 * Adds a row limit by passing Selector one filter group that holds a single field condition with
 * the limit as an IntegerValue. It returns this so calls can be chained.
 */
using System;

internal sealed class QueryBuilder : OperatorSelector, IChainable, ItemHandle, IDescribable
{
    public QueryBuilder WithLimit(int limit)
    {
        // A zero or negative limit throws ArgumentException before any filter is built.
        if (limit <= 0)
        {
            throw new ArgumentException(string.Format(StringTable.Get(392040983), limit));
        }
 
        var filters = new Filter[] { new FilterGroup(new Condition[] { new FieldCondition(StringTable.Get(392041021), new IntegerValue(limit), Array.Empty<ConditionOption>()) }) };
        Selector(filters);

        return this;
    }
}
