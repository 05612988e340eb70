/*
 * Extends IStyleRenderer with filtering a list of fkk into DOM elements and key-based lookup of a
 * tiy-derived value.
 */
using System.Collections.Generic;

internal interface IComponentLocator : IStyleRenderer
{
    List<DomElement> Filter(List<fkk> images);
    TValue Resolve<TValue>(string key) where TValue : tiy;
}
