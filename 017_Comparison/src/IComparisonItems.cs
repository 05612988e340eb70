/*
 * A change collection whose overloaded Add accepts strings, string key-value pairs or
 * ComparisonAction values; because it is also IEnumerable, collection initializers can mix all
 * three.
 */
using System.Collections.Generic;
using GalnoRas.Comparison.Result;

internal interface IComparisonItems : IChangeTarget, IChangeCollection, System.Collections.IEnumerable, IHtmlElement
{
    void Add(string value);

    void Add(KeyValuePair<string, string> pair);

    void Add(ComparisonAction action);
}
