/*
 * XMP field that also holds child fields, enumerable as IXmpField, with a schema, a namespace URI
 * and an XmpValue array.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Net.Cache;
using System.Resources;

internal interface IXmpContainer : IXmpField, IXmlNodeValidator, IItemCollection3, IEnumerable<IXmpField>, System.Collections.IEnumerable {
    XmpSchema GetSchema();
    void SetSchema(XmpSchema schema);
    DraneZo.XmpValue[] GetXmpValues();
    void SetNamespace(string namespaceUri);
}
