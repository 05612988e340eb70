using System.IO;
using Aspose.Cells;

/// <summary>
/// Creates output files for StreamProviderOptions under the folder of the path given at
/// construction, making any missing folders first, and closes them through the options' own chxt
/// call.
/// </summary>
internal sealed class FileStreamProvider2 : IStreamProvider
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]

    private string directory;

    internal FileStreamProvider2(string path)
    {
        directory = Path.GetDirectoryName(path);
    }

    public void InitStream(StreamProviderOptions options)
    {
        // A null directory, as for a root path, leaves chxo used as given.
        string path = directory == null? options.chxo : Path.Combine(directory, options.chxo);

        var folder = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            Directory.CreateDirectory(PathHelper.avxb(folder));
        options.chxq = File.Create(path);
    }

    public void CloseStream(StreamProviderOptions options)
    {
        options.chxt();
    }
}
