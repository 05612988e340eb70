/// <summary>
/// Holds a named font resource with its metadata and data.
/// </summary>
internal sealed class FontResource2 {
    /// <summary>
    /// All three fields are assigned once in the constructor and never changed afterwards.
    /// </summary>
    private readonly string fileName;
    private readonly ScaledBounds metadata;
    private readonly byte[] fontProgram;

    /// <summary>
    /// Initializes a new instance of the <see cref="FontResource2" /> class.
    /// </summary>
    /// <param name="fileName">The name of the resource.</param>
    /// <param name="metadata">The metadata.</param>
    /// <param name="fontProgram">The font data.</param>
    internal FontResource2(string fileName, ScaledBounds metadata, byte[] fontProgram) {
        this.fileName = fileName;
        this.metadata = metadata;
        // The array reference itself is stored without copying, so later changes to the caller's
        // array show through GetData.
        this.fontProgram = fontProgram;
    }

    /// <summary>
    /// Gets the name of the resource.
    /// </summary>
    /// <returns>The name.</returns>
    internal string GetName() {
        string fileName = this.fileName;
        return fileName;
    }

    /// <summary>
    /// Gets the metadata.
    /// </summary>
    /// <returns>The metadata.</returns>
    internal ScaledBounds GetMetadata() {
        ScaledBounds metadata = this.metadata;
        return metadata;
    }

    /// <summary>
    /// Gets the bytes.
    /// </summary>
    /// <returns>The bytes.</returns>
    internal byte[] GetData() {
        // Returns the stored array itself, not a copy, so callers must not modify it.
        byte[] bytes = this.fontProgram;
        return bytes;
    }
}
