/*
 * Resolves a name and arguments to a string and IStringList pair, and matches lists against render
 * state.
 */
using System;

internal interface IStringPairResolver
{
    Tuple<string, IStringList> ResolvePair(string name, ArgumentList arguments);
    bool Matches(IStringList values, IRenderState2 state);
}
