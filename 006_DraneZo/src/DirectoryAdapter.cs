/// <summary>
/// Wraps a TeX output directory so it can serve both input opens and output-file creation, pairing
/// each stream with the full name the directory reports. Disposing the adapter disposes the wrapped
/// directory.
/// </summary>
internal sealed class DirectoryAdapter : IResourceSource3, IConnectionFactory, System.IDisposable {
    private DraneZo.ITeXOutputDirectory directory;
    internal DirectoryAdapter(DraneZo.ITeXOutputDirectory directory) {
        this.directory = directory;
    }
    internal DraneZo.ITeXOutputDirectory OutputDirectory() {
        return directory;
    }
    public StreamEntry Open(string name, bool flag = false) {
        string fullName;
        // Input opens cast the stored directory to the input interface, so an object that does not
        // implement it throws InvalidCastException here.
        System.IO.Stream stream = ((DraneZo.ITeXInputDirectory)directory).GetFile(name, out fullName, flag);
        return new StreamEntry(stream, fullName);
    }
    public StreamEntry OpenOutputFile(string name) {
        string fullName;
        System.IO.Stream stream = directory.GetOutputFile(name, out fullName);
        return new StreamEntry(stream, fullName);
    }
    public void Dispose() {
        directory.Dispose();
    }
}
