using System.IO;

internal sealed class ImageFileNamer
{
    private string directory;

    private string baseDirectory;

    private string baseName;

    private int counter;

    /// <summary>
    /// A null path is rejected; the directory and base name of the path are the prefix for every
    /// generated image file.
    /// </summary>
    internal ImageFileNamer(string path)
    {
        if (path != null)
        {
            this.directory = Path.GetDirectoryName(path);
            this.baseDirectory = string.Empty;
            this.baseName = Path.GetFileNameWithoutExtension(path);
            return;
        }
        throw new System.NotSupportedException("pdf must be non null.");
    }

    /// <summary>
    /// The counter is bumped before formatting, so names start at 1, for example "report_1.png"
    /// then "report_2.png" for base name "report".
    /// </summary>
    internal string NextFileName(ImageKind2 kind)
    {
        this.counter++;
        string fileName = string.Format("{0}_{1}.{2}", this.baseName, this.counter, ImageUtilities.FormatToExtension(kind));
        return Path.Combine(this.directory, fileName);
    }

    /// <summary>
    /// Paths with a scheme pass through unchanged; other paths keep only their file name, joined to
    /// the base directory.
    /// </summary>
    internal string ResolvePath(string path)
    {
        if (!PathUtil.HasScheme(path))
        {
            return PathUtil.CombineWithSeparator(this.baseDirectory, Path.GetFileName(path));
        }
        return path;
    }
}
