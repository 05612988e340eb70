namespace DraneZo.LowCode
{
  /// <summary>
  /// Represents a file-based save target for PDF processing with DraneZo.
  /// Holds a file path and exposes its type (File) when saving or converting content.
  /// </summary>
  public class FileSaveTarget : ISaveTarget
  {
    /// <summary>
    /// The path is fixed at construction and is not validated. SaveTarget always reports File.
    /// </summary>
    private readonly string path;

    /// <summary>Initializes a new instance of the <see cref="T:DraneZo.LowCode.FileSaveTarget" /> class.</summary>
    /// <param name="path">The file path to use as the save target.</param>
    public FileSaveTarget(string path) => this.path = path;

    /// <summary>Gets the save target type.</summary>
    public DataType SaveTarget => DataType.File;

    /// <summary>Gets the path to the file.</summary>
    public string Path => this.path;
  }
}
