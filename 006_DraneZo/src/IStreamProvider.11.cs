/*
 * Opens a stream and seeks by an int offset with a terminable flag.
 */
using System.IO;

internal interface IStreamProvider {
    Stream OpenStream();
    void Seek(int offset, bool terminable);
}
