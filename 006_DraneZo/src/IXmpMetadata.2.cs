/*
 * An XMP field collection indexed by name, listing its fields as an array and removing one by
 * name.
 */
using System.Collections.Generic;
using DraneZo;

internal interface IXmpMetadata : IXmpField, IXmlNodeValidator, IItemCollection3, IEnumerable<IXmpField>, System.Collections.IEnumerable
{
    IXmpField this[string name]
    {
        get;
    }

    XmpField[] GetFields();

    void RemoveItem(string name);
}
