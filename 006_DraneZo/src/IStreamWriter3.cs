/*
 * Exposes its underlying Stream and commits with an int and a bool.
 */
using System.IO;

#nullable disable
internal interface IStreamWriter3
{
  Stream GetBaseStream();

  void Commit(int p0, bool p1);
}
