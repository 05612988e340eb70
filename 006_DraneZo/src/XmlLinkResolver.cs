/// <summary>
/// Rule that reports a document whose base URI names a file that cannot be loaded as XML.
/// GetChildren loads the file with a ResourceUrlResolver built over the document's network context.
/// If loading throws, it returns one EncodingSource wrapping the document body; otherwise it
/// returns an empty list.
/// </summary>
internal sealed class XmlLinkResolver : ProviderBase3, IRule {
    public XmlLinkResolver() : base(StringDecoder2.GetString(1580444601), StringDecoder2.GetString(1580444595)) {
        SetTitle(StringDecoder2.GetString(1580444254));
    }

    internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 document) {
        System.Collections.Generic.List<EncodingSource> results = new System.Collections.Generic.List<EncodingSource>();
        // An empty file name, such as a BaseURI ending in a separator, skips loading and yields an
        // empty list.
        if (System.IO.Path.GetFileName(document.BaseURI).Length > 0) {
            System.Uri uri = new System.Uri(document.BaseURI);
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            xml.XmlResolver = (System.Xml.XmlResolver)new ResourceUrlResolver(document.Context.Network);
            try {
                xml.Load(uri.LocalPath);
            } catch (System.Exception) {
                results.Add(new EncodingSource((ProviderBase3)this, GetDescription(), new ContentWrapper2(document.Body)));
            }
        }
        return results;
    }
}
