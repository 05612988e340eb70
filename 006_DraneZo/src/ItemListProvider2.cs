/*
 * Builds entries from a document. Elements picked by a fixed query are kept when one of their
 * attributes contains a fixed substring, and each kept element becomes an entry carrying this
 * provider's description.
 */
using System;
using System.Collections.Generic;

internal sealed class ItemListProvider2 : ProviderBase3, IDescriptorProvider {
    public ItemListProvider2() : base(StringDecoder2.DecodeString(1580487190), StringDecoder2.DecodeString(1580487208)) {
        SetTitle(StringDecoder2.DecodeString(1580487222));
    }
    internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 document) {
        DomElement match = default;
        System.Collections.Generic.List<EncodingSource> result = new System.Collections.Generic.List<EncodingSource>();
        // Every matching element yields its own entry, in query order. With no matches, the
        // returned list is empty rather than null.
        foreach (DomElement element in document.QuerySelectorAll(StringDecoder2.DecodeString(1580487357))) {
            if (element.GetAttribute(StringDecoder2.DecodeString(1580490061)).Contains(StringDecoder2.DecodeString(1580490051))) {
                match = element;
                result.Add(new EncodingSource((ProviderBase3)this, GetDescription(), new ContentWrapper2(match)));
            }
        }
        return result;
    }
}
