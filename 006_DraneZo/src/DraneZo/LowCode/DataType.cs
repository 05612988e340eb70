/*
 * Tells whether data is a file (0) or a stream (1).
 */
namespace DraneZo.LowCode
{
    public enum DataType
    {
        File,
        Stream
    }
}
