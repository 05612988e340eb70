/// <summary>
/// Holds metadata for one file: name, path, storage, extension, type, size and a short header. All
/// properties are plain get/set pairs except Header, which keeps at most 10 bytes.
/// </summary>
internal class FileEntry2 {
    private byte[] header;
    private string name;
    private string path;
    private string storage;
    private string extension;
    private string type;
    private long size;
    public string Name {
        get {
            return name;
        }
        set {
            name = value;
        }
    }
    public string Path {
        get {
            return path;
        }
        set {
            path = value;
        }
    }
    public string Storage {
        get {
            return storage;
        }
        set {
            storage = value;
        }
    }
    public string Extension {
        get {
            return extension;
        }
        set {
            extension = value;
        }
    }
    public string Type {
        get {
            return type;
        }
        set {
            type = value;
        }
    }
    public byte[] Header {
        get {
            return header;
        }
        set {
            // A fresh 10-byte buffer is filled only when the input is longer than 10 bytes. For
            // example, a 25-byte array is stored as a new array holding bytes 0 to 9.
            byte[] truncated = new byte[10];
            if (value != null && value.Length > 10) {
                System.Array.ConstrainedCopy(value, 0, truncated, 0, 10);
                header = truncated;
                return;
            }
            // Null, or an array of 10 bytes or fewer, is stored as the same array reference
            // without copying.
            header = value;
        }
    }
    public long Size {
        get {
            return size;
        }
        set {
            size = value;
        }
    }
}
