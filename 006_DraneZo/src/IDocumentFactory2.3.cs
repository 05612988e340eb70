/// <summary>
/// Creates INodeSource objects for a BrowserWindow and returns helpers for styles, text and images.
/// </summary>
internal interface IDocumentFactory2 {
    INodeSource Create(BrowserWindow window, ushort type, string name);
    ITextSerializer3 GetStyles();
    ITextStreamHolder GetText();
    IOutputSink GetImages();
}
