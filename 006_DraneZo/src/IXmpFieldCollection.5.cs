/*
 * Extends an XMP field with lookup by name, listing all fields and removal by name.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IXmpFieldCollection : IXmpField, IXmlNodeWrapper, IWrappedNodeList, IEnumerable<IXmpField>, IEnumerable
{
    IXmpField this[string name]
    {
        get;
    }

    DraneZo.XmpField[] GetAllFields();
    void RemoveField(string name);
}
