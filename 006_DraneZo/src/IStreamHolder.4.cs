/*
 * Holds a stream that callers can read back or replace.
 */
using System.IO;

internal interface IStreamHolder
{
  Stream GetStream();

  void SetStream(Stream stream);
}
