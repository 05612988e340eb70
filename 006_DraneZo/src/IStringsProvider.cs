/*
 * Gives a ValueWrapper2 and a function that maps any object to a sequence of strings.
 */
using System.Collections.Generic;

#pragma warning disable 1591

internal interface IStringsProvider
{
    ValueWrapper2 GetWrapper();

    global::System.Func<object, IEnumerable<string>> GetKeySelector();
}
