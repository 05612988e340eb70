/*
 * Is an XMP field collection and a field at once, with lookup by field name.
 */
using System.Collections.Generic;

internal interface IXmpSchema : IItemCollection3, IEnumerable<IXmpField>, System.Collections.IEnumerable, IResourceInfo, IXmpField, IXmlNodeValidator
{
    IXmpField this[string name]
    {
        get;
    }
}
