/*
 * Declares read, seek and write checks, a closed flag, a value, a name and stream opening.
 */
using System.IO;

internal interface IDataSource3
{
    bool CanRead();

    bool CanSeek();

    bool CanWrite();

    bool IsClosed();

    object GetValue();

    string GetName();

    Stream OpenStream();
}
