/*
 * Four factory-style methods: a path renderer from a CloneableCollection, a media source and an
 * encoding source from a PdfElement, and a stream operation from a StreamSource2 with an
 * OpenTypeFont.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IPathProvider {
    IPathRenderer2 GetPath(CloneableCollection p0);
    IMediaSource CreatePath(PdfElement p0, Options2 p1);
    IEncodingSource GetBounds(PdfElement p0);
    IStreamOperation CreateOperation(StreamSource2 p0, OpenTypeFont p1);
}
