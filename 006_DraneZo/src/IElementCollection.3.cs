/*
 * Enumerable collection of ppy items that can also look an item up by string name.
 */
using System.Collections.Generic;

internal interface IElementCollection : psb, IEnumerable<ppy>, xnu, ppy, jgq
{
    ppy this[string name] { get; }
}
