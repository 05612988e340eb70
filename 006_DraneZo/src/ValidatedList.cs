/// <summary>
/// Wraps an ASN.1 element after checking that every child is tagged UTF8String, throwing
/// ErrorCodeException at the first child that is not. An element with no children passes. The count
/// and the indexer read straight from the wrapped element.
/// </summary>
internal sealed class ValidatedList {
    internal readonly AsnElement items;

    internal ValidatedList(AsnElement element) {
        for (int i = 0; i < element.GetChildCount(); i++) {
            if (element[i].GetTagType() != Asn1Tag.Utf8String) {
                throw new ErrorCodeException(StringDecoder2.GetString(1581078337));
            }
        }
        items = element;
    }

    internal long GetCount() {
        return items.GetChildCount();
    }

    internal AsnElement this[int index] {
        get {
            return items[index];
        }
    }
}
