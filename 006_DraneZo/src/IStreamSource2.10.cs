/*
 * Supplies a Stream together with its length and operations to rewind and close it.
 */
using System.IO;

#nullable disable
internal interface IStreamSource2
{
  Stream GetStream();

  int GetLength();

  void Rewind();

  void Close();
}
