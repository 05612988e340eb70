/// <summary>
/// Holds a list of file paths together with a ready flag and a BlobReader descriptor. The
/// constructor starts the list as ready. GetFiles falls back to SearchPaths when no list is set.
/// SetFiles and both AddFile overloads replace the whole list, and unless told otherwise they clear
/// the ready flag.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScopeAttribute(ElementKind.Class)]
internal sealed class SourceFileList {
    private readonly IBuilderFactory factory;
    private string[] files;
    private bool ready;
    private BlobReader descriptor;

    internal SourceFileList(IBuilderFactory factory) {
        this.factory = factory;
        SetReady(true);
    }

    internal bool IsReady() {
        return ready;
    }

    private void SetReady(bool value) {
        ready = value;
    }

    public BlobReader GetDescriptor() {
        return descriptor;
    }

    public void SetDescriptor(BlobReader value) {
        descriptor = value;
    }

    /// <summary>
    /// The fallback also applies after SetFiles(null), because the null check runs again on the
    /// next read.
    /// </summary>
    public string[] GetFiles() {
        if (files == null) {
            files = SearchPaths.GetSearchPaths();
        }
        return files;
    }

    /// <summary>
    /// Replaces rather than appends: the list becomes a one-element array, and ready becomes false.
    /// </summary>
    public void AddFile(string file) {
        SetFiles(new string[] { file });
    }

    public void AddFile(string file, bool isReady) {
        SetFiles(new string[] { file }, isReady);
    }

    /// <summary>
    /// The one-argument overload always marks the list as not ready.
    /// </summary>
    public void SetFiles(string[] value) {
        SetFiles(value, false);
    }

    public void SetFiles(string[] value, bool isReady) {
        files = value;
        SetReady(isReady);
    }
}
