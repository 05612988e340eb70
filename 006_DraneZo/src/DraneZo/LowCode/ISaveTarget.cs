/*
 * Declares a target that reports whether output goes to a file or a stream.
 */
namespace DraneZo.LowCode
{
    public interface ISaveTarget
    {
        DataType SaveTarget { get; }
    }
}
