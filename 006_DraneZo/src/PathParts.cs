internal sealed partial class PathParts : System.ICloneable {
    /// <summary>
    /// Only directory and stem are set by the constructor; subfolder and extension stay null until
    /// their setters run, and a null folder falls back to the stem when paths are built.
    /// </summary>
    private string directory;
    private string subfolder;
    private string extension;
    private string stem;

    public PathParts(string path) {
        // Null, empty and whitespace-only paths are rejected before any Path call.
        if (string.IsNullOrEmpty(path) || path.Trim().Length == 0) {
            throw new System.ArgumentException(StringDecoder2.GetString(1580722568), StringDecoder2.GetString(1580722609));
        }

        directory = System.IO.Path.GetDirectoryName(path);
        // The stem is the file name without its extension followed by a fixed decoded suffix, so
        // for dir/report.txt it starts with report.
        stem = System.IO.Path.GetFileNameWithoutExtension(path) + StringDecoder2.GetString(1580722250);
    }

    public string Directory() {
        return directory;
    }

    public string Subfolder() {
        return subfolder;
    }

    public void SetSubfolder(string value) {
        subfolder = value;
    }

    public string Extension() {
        return extension;
    }

    public void SetExtension(string value) {
        extension = value;
    }

    public string Stem() {
        return stem;
    }

    public void SetStem(string value) {
        stem = value;
    }

    public string ResolveInSubfolder(string fileName) {
        return CombinePath(Subfolder(), fileName);
    }

    public string ApplyExtension(string fileName) {
        // When the extension equals a particular decoded marker, the stem folder is used in place
        // of the extension folder.
        if (!(Extension() == StringDecoder2.GetString(1580722265))) {
            return CombinePath(Extension(), fileName);
        }

        return CombinePath(null, fileName);
    }

    public string ResolveInDirectory(string fileName) {
        // Unlike ResolveInSubfolder, this always uses the stem and never the subfolder.
        return System.IO.Path.Combine(System.IO.Path.Combine(Directory(), StemOrEmpty()), fileName);
    }

    public string ResolveFromSubfolder(string fileName) {
        return NormalizeSlashes(System.IO.Path.Combine(FolderOrStem(Subfolder()), fileName));
    }

    public string ResolveExtension(string fileName) {
        // Returns fileName unchanged, with no slash conversion, when the extension equals the
        // marker string.
        if (Extension() == StringDecoder2.GetString(1580722265)) {
            return fileName;
        }

        return NormalizeSlashes(System.IO.Path.Combine(FolderOrStem(Extension()), fileName));
    }

    public string ResolveFromStem(string fileName) {
        return NormalizeSlashes(System.IO.Path.Combine(StemOrEmpty(), fileName));
    }

    private static string NormalizeSlashes(string path) {
        // Converts every backslash to a forward slash, so paths built by Path.Combine with
        // backslash separators come out with forward slashes.
        return path.Replace('\\', '/');
    }

    private string CombinePath(string folder, string fileName) {
        string resolvedFolder = FolderOrStem(folder);
        return System.IO.Path.Combine(System.IO.Path.Combine(Directory(), resolvedFolder), fileName);
    }

    private string FolderOrStem(string folder) {
        if (folder == null) {
            folder = StemOrEmpty();
        }

        return folder;
    }

    private string StemOrEmpty() {
        var value = Stem();
        if (value == null) {
            value = string.Empty;
        }

        return value;
    }

    public object Clone() {
        // A member-by-member copy; strings are immutable, so the copy and the original never
        // affect each other.
        PathParts copy = new PathParts();
        copy.directory = directory;
        copy.subfolder = subfolder;
        copy.extension = extension;
        copy.stem = stem;
        return copy;
    }
}
