/// <summary>
/// Represents a file as a binary blob that also carries a name and a last-modified value, both
/// settable only inside the class.
/// </summary>
[Scriptable]
[Tag("File")]
internal sealed class FileEntry : BinaryBlob, IFileInfo2, IBlobHandle {
    private string name;
    private long lastModified;

    [Tag("name")]
    public string Name {
        get => name;
        private set => name = value;
    }

    [Tag("lastModified")]
    public long LastModified {
        get => lastModified;
        private set => lastModified = value;
    }
}
