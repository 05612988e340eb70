/*
 * Abstract source; any FileInfo converts to it implicitly, as FileSource2.
 */
using System.IO;

internal abstract class FileSource : SourceBase {
    protected FileSource() {
    }

    public static implicit operator FileSource(FileInfo file) {
        return new FileSource2(file);
    }
}
