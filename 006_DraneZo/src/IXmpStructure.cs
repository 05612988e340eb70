/*
 * XMP property that is also a container and an enumerable of properties, with named lookup, a
 * field list and field removal.
 */
using System.Collections.Generic;

internal interface IXmpStructure : IXmpProperty, IXmpContainer, IItemCollection2, IEnumerable<IXmpProperty>, System.Collections.IEnumerable
{
    IXmpProperty this[string name] { get; }

    DraneZo.XmpField[] GetFields();

    void RemoveField(string name);
}
