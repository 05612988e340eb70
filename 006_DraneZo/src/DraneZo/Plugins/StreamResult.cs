using System.IO;

namespace DraneZo.Plugins
{
  /// <summary>
  /// Class contain stream data result.
  /// </summary>
  public sealed class StreamResult : IOperationResult
  {
    /// <summary>
    /// IsFile and IsString are always false here, so only ToStream can return the value.
    /// </summary>
    private System.IO.Stream stream;

    /// <summary>
    /// The constructor is internal, so only code in this assembly creates stream results.
    /// </summary>
    internal StreamResult(System.IO.Stream stream)
    {
      this.stream = stream;
    }

    /// <summary>
    /// Indicates that data is contained as a file path.
    /// </summary>
    /// <value><c>false</c></value>
    public bool IsFile
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Indicates that data is contained as a stream.
    /// </summary>
    /// <value><c>true</c></value>
    public bool IsStream
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Indicates that data is contained as a string.
    /// </summary>
    /// <value><c>false</c></value>
    public bool IsString
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Gets type of result.
    /// </summary>
    /// <value>Result data.</value>
    public object Data
    {
      get
      {
        return stream;
      }
    }

    /// <summary>
    /// Convert to a file path.
    /// </summary>
    /// <returns>File path or <c>null</c> if no path</returns>
    public string ToFile()
    {
      // IsFile is always false, so this always returns null.
      if (IsFile)
        return Data as string;
      return null;
    }

    /// <summary>
    /// Convert to a stream.
    /// <returns>Stream or <c>null</c> if no stream</returns>
    public Stream ToStream()
    {
      // Returns the wrapped stream, or null if the result was built with null.
      return Data as Stream;
    }
  }
}
