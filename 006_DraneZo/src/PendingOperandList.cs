/*
 * Ordered list of (index, metrics, properties) tuples, appended either ready-made or built from
 * three values. The parameterless constructor starts empty, while the other keeps the caller's
 * list itself, so additions made here also appear in the caller's list.
 */
using System;
using System.Collections.Generic;

internal sealed class PendingOperandList
{
    private List<Tuple<int, ITextMetrics, IPropertySet>> operators;
    public PendingOperandList(List<Tuple<int, ITextMetrics, IPropertySet>> operators)
    {
        this.SetOperators(operators);
    }
    public PendingOperandList() : this(new List<Tuple<int, ITextMetrics, IPropertySet>>()) { }

    internal List<Tuple<int, ITextMetrics, IPropertySet>> GetOperators()
    {
        return this.operators;
    }
    private void SetOperators(List<Tuple<int, ITextMetrics, IPropertySet>> value)
    {
        this.operators = value;
    }

    public void AddOperator(Tuple<int, ITextMetrics, IPropertySet> item)
    {
        this.GetOperators().Add(item);
    }
    public void AddOperator(int index, ITextMetrics metrics, IPropertySet properties)
    {
        this.GetOperators().Add(new Tuple<int, ITextMetrics, IPropertySet>(index, metrics, properties));
    }

    public ITextMetrics GetFirstValue()
    {
        // Returns the first entry's metrics; an empty list throws ArgumentOutOfRangeException.
        return this.GetOperators()[0].Item2;
    }
}
