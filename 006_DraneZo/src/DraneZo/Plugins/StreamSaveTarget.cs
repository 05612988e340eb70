using System.IO;

namespace DraneZo.Plugins
{
  /// <summary>
  /// Class contain save target.
  /// </summary>
  public class StreamSaveTarget : ISaveTarget
  {
    /// <summary>
    /// Readonly, so the target cannot be switched to another stream after construction. Null is not
    /// rejected.
    /// </summary>
    private readonly Stream stream;

    /// <summary>
    /// Initializes a new instance of <see cref="DraneZo.Plugins.StreamSaveTarget"/> class.
    /// </summary>
    /// <param name="stream" >stream for saving</param>
    public StreamSaveTarget(Stream stream)
    {
      this.stream = stream;
    }

    /// <summary>
    /// SaveTarge getter
    /// </summary>
    /// <value>DataType of save target. DataType.Stream</value>
    public DataType SaveTarget
    {
      get
      {
        // Always Stream, whatever the stream holds.
        return DataType.Stream;
      }
    }

    /// <summary>
    /// Gets save target data
    /// </summary>
    /// <value>Save target data.</value>
    public Stream Data
    {
      get
      {
        return stream;
      }
    }
  }
}
