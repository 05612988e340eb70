/// <summary>
/// Wraps an ITeXInputDirectory for the existing Pdf2TeX infrastructure.
/// </summary>
internal sealed class TeXInputSource : IConnectionFactory, System.IDisposable
{
    private DraneZo.ITeXInputDirectory _input;

    /// <summary>
    /// Initializes a new instance of the TeXInputSource class
    /// </summary>
    /// <param name="input">Input source</param>
    internal TeXInputSource(DraneZo.ITeXInputDirectory input)
    {
        this._input = input;
    }

    /// <summary>
    /// Gets an ITeXInputDirectory instance
    /// </summary>
    /// <returns>An ITeXInputDirectory instance</returns>
    internal DraneZo.ITeXInputDirectory GetInputDirectory() => this._input;

    /// <summary>
    /// Returns a stream for the specified file relative to the current input.
    /// </summary>
    /// <param name="path">The relative path of the file within the input directory.</param>
    /// <param name="createIfNonexisting"><b>True</b> if the file should be created if it doesn't exist; otherwise, <b>false</b>.</param>
    /// <returns>An input stream.</returns>
    public StreamEntry Open(string path, bool createIfNonexisting = false)
    {
        string rootedPath;
        return new StreamEntry(this._input.GetFile(path, out rootedPath, createIfNonexisting), rootedPath);
    }

    public void Dispose() => this._input.Dispose();
}
