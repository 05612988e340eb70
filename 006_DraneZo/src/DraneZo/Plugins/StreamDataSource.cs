using System.IO;

namespace DraneZo.Plugins
{
  /// <summary>
  /// Class contain stream data source.
  /// </summary>
  public sealed class StreamDataSource : IDataSource
  {
    /// <summary>
    /// The caller's stream reference is kept as given. Null is not rejected.
    /// </summary>
    private System.IO.Stream data;

    /// <summary>
    /// Initializes a new instance of <see cref="DraneZo.Plugins.StreamDataSource"/> class.
    /// </summary>
    /// <param name="data">source data</param>
    public StreamDataSource(Stream data)
    {
      this.data = data;
    }

    /// <summary>
    /// Gets type of data source.
    /// </summary>
    /// <value>DataType of data source. DataType.Stream</value>
    public DataType DataType
    {
      get
      {
        // Always Stream, whatever the stream holds.
        return DataType.Stream;
      }
    }

    /// <summary>
    /// Gets source data.
    /// </summary>
    /// <value>Source data.</value>
    public Stream Data
    {
      get
      {
        return data;
      }
    }
  }
}
