/*
 * Accepts an integer-keyed lookup of either text pairs or array providers through two overloads.
 */
using System.Collections.Generic;

internal interface ILookupConsumer
{
    void SetLookup(Dictionary<int, ITextPair> lookup);
    void SetLookup(Dictionary<int, IArrayProvider> lookup);
}
