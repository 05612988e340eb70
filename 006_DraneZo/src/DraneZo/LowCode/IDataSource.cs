/*
 * Declares a data source that reports whether it is a file or a stream.
 */
namespace DraneZo.LowCode
{
    public interface IDataSource
    {
        DataType DataType { get; }
    }
}
