/*
 * Enumerable XMP metadata container with a settable pgg meta, an XmpValue array and a settable
 * namespace.
 */
using System.Collections.Generic;

internal interface IXmpContainer : IXmpMetadata, IXmlNodeHolder2, IItemList3, System.Collections.Generic.IEnumerable<IXmpMetadata>, System.Collections.IEnumerable
{
    pgg GetMeta();
    void SetMeta(pgg meta);
    DraneZo.XmpValue[] GetXmpValues();
    void SetXmpNamespace(string xmpNamespace);
}
