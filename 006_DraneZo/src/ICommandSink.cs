/*
 * Two Dispatch overloads, one for CommandArgs and one for an ICssFontFaceRule.
 */
using System.IO.Compression;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

internal interface ICommandSink
{
  void Dispatch(CommandArgs p0);

  void Dispatch(ICssFontFaceRule p0);
}
