using System;
using System.IO;

/// <summary>
/// Saves a stream to a file and recovers a name from a stream. A name is only available when the
/// stream is a FileStream; any other stream yields an empty string.
/// </summary>
internal static class StreamFileUtil {
    public static void SaveToFile(string path, Stream source) {
        // FileMode.Create truncates a file that already exists.
        using (var file = new FileStream(path, FileMode.Create, FileAccess.Write)) {
            StreamUtilities.CopyAndReset(source, file);
        }
    }

    public static string GetFileName(Stream stream) {
        string name = string.Empty;
        if (stream is FileStream) {
            name = (stream as FileStream).Name;
        }

        return name;
    }

    public static string GetFileBaseName(Stream stream) {
        string name = GetFileName(stream);
        // The extension and directory are stripped only when the name contains a marker string;
        // otherwise the name is returned unchanged.
        if (name.Contains(ResourceStrings.bap(-1934659159))) {
            name = Path.GetFileNameWithoutExtension(name);
        }

        return name;
    }
}
