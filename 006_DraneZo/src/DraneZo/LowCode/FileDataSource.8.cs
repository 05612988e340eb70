namespace DraneZo.LowCode
{
  /// <summary>
  /// Represents a file-based data source that implements IDataSource.
  /// Provides a file path and exposes DataType as File for resource streaming.
  /// </summary>
  public sealed class FileDataSource : IDataSource
  {
    /// <summary>
    /// The path is fixed at construction and not checked. DataType is always File, which selects
    /// the file branch in DocConverter.
    /// </summary>
    private readonly string path;

    /// <summary>Initializes a new instance of the <see cref="T:DraneZo.LowCode.FileDataSource" /> class.</summary>
    /// <param name="path">The path to the file.</param>
    public FileDataSource(string path) => this.path = path;

    /// <summary>Gets the source type.</summary>
    public DataType DataType => DataType.File;

    /// <summary>Gets the path to the file.</summary>
    public string Path => this.path;
  }
}
