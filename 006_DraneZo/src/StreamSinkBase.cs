/// <summary>
/// Export sink that streams a document through a text emitter: WriteTo starts it, AddElement feeds
/// in nodes, and Save ends the document and flushes the stream.
/// </summary>
internal abstract class StreamSinkBase : ExportTaskBase {
    protected ITextEmitter Serializer;
    protected System.IO.Stream BaseStream;
    protected System.Collections.Generic.List<INamedItem> Records;
    protected abstract void WriteRecords(System.Collections.Generic.List<INamedItem> p0);
    protected abstract void WriteHeader(TreeNode p0);
    protected void RethrowError(BuildException a) {
        // Only the message is carried into the new exception; the BuildException type is not.
        throw new System.Exception(a.Message);
    }
    public override void WriteTo(System.IO.Stream a) {
        // A serializer supplied through SetSerializer before this call is kept, and BaseStream
        // then stays null, so Save skips the flush.
        if (Serializer == null) {
            Serializer = new XmlDocumentWriter3(a);
            BaseStream = a;
        }
        try {
            Serializer.OnStartDocument();
        } catch (BuildException c) {
            RethrowError(c);
        }
    }
    public override void Save() {
        try {
            Serializer.OnEndDocument();
        } catch (BuildException b) {
            RethrowError(b);
        }
        if (BaseStream != null) {
            BaseStream.Flush();
        }
    }
    public override void AddElement(IIdentified a) {
        // Tree nodes go straight to WriteHeader, and sources of SourceAdapter2 items are collected
        // in a list created on first use; other elements are ignored.
        if (a is TreeNode) {
            WriteHeader((TreeNode)a);
            return;
        }
        if (a is SourceAdapter2) {
            INamedItem b = ((SourceAdapter2)a).GetSource();
            if (Records == null) {
                Records = new System.Collections.Generic.List<INamedItem>();
            }
            Records.Add(b);
        }
    }
    public void SetSerializer(ITextEmitter a) {
        Serializer = a;
    }
}
