using System.IO;

/// <summary>
/// Implements the directory provider contract over System.IO: EnsureDirectory creates a directory
/// on demand and DirectoryExists reports whether a path is present.
/// </summary>
internal sealed class DirectoryProvider : DirectoryProviderBase {
    public DirectoryProvider() {
    }

    public override DirectoryInfo EnsureDirectory(string path) {
        return Directory.CreateDirectory(path);
    }

    public override bool DirectoryExists(string path) {
        return Directory.Exists(path);
    }
}
