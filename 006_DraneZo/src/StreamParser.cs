internal sealed partial class StreamParser : DocumentParser2 {
    /// <summary>
    /// Supplies the entries that ParsePages reads from the stream.
    /// </summary>
    private IStreamReader4 reader;
    internal StreamParser(string name, string nameForStamp, System.IO.Stream streamCertificate, IStreamReader4 generatorData, int pageLocation) : base(name, nameForStamp) {
        // Set before ParseStream runs, so the field is ready if parsing reaches ParsePages, which
        // dereferences it.
        this.reader = generatorData;
        base.ParseStream(streamCertificate, pageLocation);
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetSourceName() {
        return StringDecoder2.GetString(1579583531);
    }
    internal override System.Collections.Generic.List<SizedItem> ParsePages(System.IO.Stream stream, int pos) {
        System.Collections.Generic.List<SizedItem> list = this.reader.ReadEntries(stream, pos);
        return list;
    }
    internal StreamParser Clone() {
        // Passes this parser's names, pages and page sizes to another constructor, and the reader
        // field is not carried over.
        StreamParser clone = new StreamParser(this.GetName(), this.GetName8(), this.GetPages(), this.GetPageSizes());
        return clone;
    }
}
