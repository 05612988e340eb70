/*
 * Node map that is also a named-value map, a stream object and a document context, and that
 * enumerates string-keyed IStreamObject pairs. Navigation getters return neighboring or boundary
 * maps. Lookups come as direct Find calls, and as Try forms that report success through a bool and
 * an out result.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal interface IDocumentNodeMap : INamedValueMap, IStreamObject, DocumentContext, IEnumerable<KeyValuePair<String, IStreamObject>>, IEnumerable
{
    INamedValueMap GetLinkTarget();

    INamedValueMap GetBaseTarget();

    INamedValueMap GetPrevious();

    INamedValueMap GetNext();

    INamedValueMap GetFirst();

    INamedValueMap GetLast();

    IMutableNodeList GetStyle();

    DefaultValueDictionary<String, NamedTarget> GetAttributes();

    INamedValue FindByNode(IFontHost node);

    INamedValue FindByName(IPdfPageRenderer name);

    /// <summary>
    /// FindByKey has no Try counterpart, so a lookup by FontDescriptor4 can't report failure
    /// through a bool here.
    /// </summary>
    INamedValue FindByKey(FontDescriptor4 key);

    Boolean TryFindByNode(IFontHost node, out INamedValue result);

    Boolean TryFindByName(IPdfPageRenderer name, out INamedValue result);
}
