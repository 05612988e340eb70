/// <summary>
/// Writes a Node5 to a stream through a StreamHandler session and reads one back by loading XML
/// from the stream into a node-building handler. The stored options object becomes the loader's
/// error listener on every read.
/// </summary>
internal sealed class StreamSerializer {
    private ILinkSetter options;
    public ILinkSetter GetOptions() => options;
    public void SetOptions(ILinkSetter options) {
        this.options = options;
    }
    public void Write(System.IO.Stream stream, Node5 node) {
        Write(stream, node, false);
    }
    public void Write(System.IO.Stream stream, Node5 node, bool active) {
        if (stream == null) {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580887024));
        }
        if (node == null) {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580886917));
        }
        StreamHandler handler = new StreamHandler(stream);
        // The two-argument Write passes false here.
        handler.SetActive(active);
        handler.OpenSession().WriteNode(node);
    }
    public Node5 Read(System.IO.Stream stream) {
        if (stream == null) {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580886942));
        }
        using XmlNodeHandler handler = new XmlNodeHandler(new ScopedValueReader());
        XmlDocumentLoader loader = new XmlDocumentLoader();
        loader.SetErrorListener(options);
        loader.SetContentHandler(handler);
        loader.LoadFromStream(stream);
        return handler.GetCurrent();
    }
}
