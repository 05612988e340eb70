/*
 * Opens output files for exported parts. Each requested path is resolved against a base directory,
 * its folder is created, and a new file stream is handed back through the options object;
 * CloseStream asks the options to close it.
 */
using System.Diagnostics;
using Aspose.Cells;
using Directory = System.IO.Directory;
using File = System.IO.File;
using Path = System.IO.Path;

internal sealed class FileStreamProvider : IStreamProvider
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string baseDirectory;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private ExportContext6 context;

    internal FileStreamProvider(string directory, ExportContext6 exportContext)
    {
        this.baseDirectory = directory;
        this.context = exportContext;
    }

    public void InitStream(StreamProviderOptions options)
    {
        string path = null;
        
        // A rooted requested path is used as given only when an export context exists and its
        // options name an attached-files directory. In every other case it is appended to
        // baseDirectory by plain concatenation, so a separator must already end the base or start
        // the request.
        if (this.context != null && this.context.Options.AttachedFilesDirectory != null && PathValidator.IsRooted(options.RequestedPath))
        {
            path = options.RequestedPath;
        }
        else
        {
            path = this.baseDirectory + options.RequestedPath;
        }
        
        // The folder is created first because File.Create does not create missing directories;
        // File.Create also overwrites an existing file.
        Directory.CreateDirectory(PathHelper.Normalize(Path.GetDirectoryName(path)));
        options.OutputStream = File.Create(path);
    }

    public void CloseStream(StreamProviderOptions options)
    {
        options.CloseOutputStream();
    }
}
