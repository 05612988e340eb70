using System.IO;

namespace DraneZo.Plugins
{
  /// <summary>
  /// Class contain string data result.
  /// </summary>
  public sealed class StringResult : IOperationResult
  {
    /// <summary>
    /// Stored as object so that Data, ToStream and Text can each cast it. The only constructor
    /// takes a string.
    /// </summary>
    private object data;

    private readonly bool isFile;

    private readonly bool isStream;

    private readonly bool isString;

    /// <summary>
    /// The flags are fixed here: only IsString is true.
    /// </summary>
    internal StringResult(string data)
    {
      this.data = data;

      isFile = false;
      isStream = false;
      isString = true;
    }

    /// <summary>
    /// Indicates that data is contained as a file path.
    /// </summary>
    /// <value><c>true</c> if IsFile</value>
    public bool IsFile
    {
      get { return isFile; }
    }

    /// <summary>
    /// Indicates that data is contained as a stream.
    /// </summary>
    /// <value><c>true</c> if IsStream</value>
    public bool IsStream
    {
      get { return isStream; }
    }

    /// <summary>
    /// Indicates that data is contained as a string.
    /// </summary>
    /// <value><c>true</c> if IsString</value>
    public bool IsString
    {
      get { return isString; }
    }

    /// <summary>
    /// Gets type of result.
    /// </summary>
    /// <value>Result data.</value>
    public object Data
    {
      get { return data; }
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
      // The data is always a string or null, so this always returns null.
      return Data as Stream;
    }

    /// <summary>
    /// Convert to a string.
    /// <returns>String or <c>null</c> if no string</returns>
    public override string ToString()
    {
      // IsString is always true, so this returns the stored text rather than the type name.
      if (IsString)
        return Text;
      return base.ToString();
    }

    /// <summary>
    /// Gets result as a string.
    /// </summary>
    /// <value>String or <c>null</c> if no string.</value>
    public string Text
    {
      get
      {
        // The "as" cast gives null instead of throwing when data is not a string.
        return data as string;
      }
    }
  }
}
