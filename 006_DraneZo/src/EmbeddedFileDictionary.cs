/*
 * Dictionary node that exposes three of its child entries as typed wrappers. FindParentNode reads
 * its entry again on every call. GetNodeCollection and GetPageCollection build their wrapper
 * through PdfObjectFactory once and keep it in a field.
 */
using System;
using System.Collections.Generic;

sealed internal class EmbeddedFileDictionary : DictionaryNode, INamedValueMapEx, INamedValueMap, IStreamObject, DocumentContext, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<System.String, IStreamObject>>
{
    private IAttributeMap nodeCollection;
    private IMetadata pageCollection;
    [System.Runtime.CompilerServices.SpecialName]
    public INamedValue FindParentNode()
    {
        // Checks that the key exists first, so a missing entry gives null instead of a failed
        // lookup.
        return ContainsKey(StringDecoder2.GetString(1580725613)) ? GetChild(StringDecoder2.GetString(1580725613)).GetYuv() : null;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public IAttributeMap GetNodeCollection()
    {
        // Reads the child without checking that the key exists, and reuses the built wrapper on
        // later calls.
        if (nodeCollection == null) { nodeCollection = PdfObjectFactory.CreateEmbeddedFile(GetChild(StringDecoder2.GetString(1580565794)).GetDictionary()); }
        return nodeCollection;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public IMetadata GetPageCollection()
    {
        // When the key is absent this returns null and caches nothing, so the check runs again on
        // the next call.
        if (ContainsKey(StringDecoder2.GetString(1580727643)) && pageCollection == null) { pageCollection = PdfObjectFactory.CreateFileSpecification(GetChild(StringDecoder2.GetString(1580727643)).GetDictionary()); }
        return pageCollection;
    }
}
