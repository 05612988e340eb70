/*
 * Generic filter over IScalarInfo items with a T0 context: it tests matches and acceptance,
 * applies, removes and inserts items, and swaps one Type for another.
 */
using System;

internal interface IElementFilter<T0>
{
    bool Matches(IScalarInfo arg0, T0 arg1);

    bool Accepts(IScalarInfo arg0, IScalarInfo arg1, T0 arg2);

    bool Accepts(aayg arg0, IScalarInfo arg1, T0 arg2);

    void Apply(IScalarInfo arg0, T0 arg1);

    void ReplaceType(IScalarInfo arg0, Type arg1, Type arg2, T0 arg3);

    void Remove(IScalarInfo arg0, T0 arg1);

    void InsertTyped(IScalarInfo arg0, Type arg1, T0 arg2);

    void Insert(IScalarInfo arg0, T0 arg1);
}
