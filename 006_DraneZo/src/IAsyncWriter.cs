/*
 * Writes a stream object to a byte writer, either synchronously or as a task, with both returning
 * a long. It also transfers from a reader into a target passed by ref.
 */
using System.Threading.Tasks;

internal interface IAsyncWriter
{
    Task<long> WriteAsync(IByteWriter writer, IStreamObject source);

    long Write(IByteWriter writer, IStreamObject source);

    void Transfer(IStreamReader2 reader, ref IStreamObject target);
}
