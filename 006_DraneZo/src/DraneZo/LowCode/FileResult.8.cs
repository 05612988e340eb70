using System.IO;

namespace DraneZo.LowCode
{
  /// <summary>
  /// Represents an operation result that encapsulates a file path.
  /// Implements the IOperationResult contract to expose file-based data,
  /// enabling callers to distinguish file vs stream results.
  /// </summary>
  public sealed class FileResult : IOperationResult
  {
    /// <summary>
    /// This holds the saved file path. IsFile is always true and the other flags always false, so
    /// callers can branch on them.
    /// </summary>
    private string data = null;

    /// <summary>
    /// Initializes a new instance of the <see cref="T:DraneZo.LowCode.FileResult" /> class.
    /// </summary>
    /// <param name="data">The data.</param>
    internal FileResult(string data) => this.data = data;

    /// <summary>
    /// Gets a value indicating whether operation wrote document into a file.
    /// </summary>
    public bool IsFile => true;

    /// <summary>
    /// Gets a value indicating whether operation wrote document into a stream.
    /// </summary>
    public bool IsStream => false;

    /// <summary>
    /// Gets a value indicating whether operation wrote document as a string.
    /// </summary>
    public bool IsString => false;

    /// <summary>Gets the output data.</summary>
    public object Data => this.data;

    /// <summary>Returns output data as an file path.</summary>
    /// <returns>The file path.</returns>
    public string ToFile()
    {
      if (!this.IsFile)
        return null;
      // This returns the path exactly as it was passed in, which may be null.
      return this.Data as string;
    }

    /// <summary>Returns output data as an stream.</summary>
    /// <returns>The stream.</returns>
    public Stream ToStream()
    {
      return this.Data as Stream;
    }
  }
}
