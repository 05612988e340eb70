/*
 * Stream source contract reporting read, write, seek and open state, a tag and a name, and opening
 * a Stream.
 */
#nullable disable
using System.IO;

namespace DraneZo;

internal interface IStreamSource
{
  bool CanRead();

  bool CanWrite();

  bool CanSeek();

  bool IsOpen();

  object GetTag();

  string GetName();

  Stream OpenStream();
}
