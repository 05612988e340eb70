using Aspose.Diagram;
using Aspose.Diagram.Saving;

/// <summary>
/// Stream provider that opens the stream from its path.
/// </summary>
sealed class StreamProvider : IStreamProvider
{
    /// <summary>
    /// Initializes a new instance of the <see cref="StreamProvider"/> class.
    /// </summary>
    public StreamProvider() { }

    /// <summary>
    /// Inits the stream.
    /// </summary>
    /// <param name="options">The options<see cref="StreamProviderOptions"/>.</param>
    public void InitStream(StreamProviderOptions options)
    {
        // Opens the stream named by options.aftu and stores it in options.aftv; CloseStream leaves
        // the closing to options.aftx.
        options.aftv = FileReader.OpenStream(options.aftu);
    }

    /// <summary>
    /// Closes the stream.
    /// </summary>
    /// <param name="options">The options.</param>
    public void CloseStream(StreamProviderOptions options)
    {
        options.aftx();
    }
}
