/// <summary>
/// Exposes a file's name and last-modified value as DOM properties; both can be set only through
/// their private setters.
/// </summary>
[ElementMarker]
[DomName("File")]
internal sealed class FileEntry : DomObject, IFileEntry, IBlob {
    private string _name;

    private long _lastModified;

    [DomName("name")]
    public string Name {
        get {
            return _name;
        }
        private set {
            _name = value;
        }
    }

    [DomName("lastModified")]
    public long LastModified {
        get {
            return _lastModified;
        }
        private set {
            _lastModified = value;
        }
    }
}
