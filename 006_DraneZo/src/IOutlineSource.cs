/*
 * Provides a ciu root and a function that maps an object to a sequence of strings.
 */
using System;
using System.Collections.Generic;

internal interface IOutlineSource
{
    ciu GetRoot();
    System.Func<object, System.Collections.Generic.IEnumerable<string>> GetSelector();
}
