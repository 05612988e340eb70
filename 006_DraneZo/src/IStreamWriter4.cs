/// <summary>
/// Refreshable writer configured with a target Stream and a DocumentLoader2 source.
/// </summary>
internal interface IStreamWriter4 : IRefreshable2 {
    void SetStream(System.IO.Stream stream);
    void SetSource(DocumentLoader2 loader);
}
