/*
 * Three Load overloads take a dwr together with a stream provider, a path or a Stream, and each
 * returns lii<aams.aamt, dwr>.
 */
using System;
using System.IO;

#nullable disable
[pmt(kar.Type)]
internal interface IDocumentLoader2
{
  lii<aams.aamt, dwr> Load(dwr document, IStreamProvider provider);

  lii<aams.aamt, dwr> Load(dwr document, string path);

  lii<aams.aamt, dwr> Load(dwr document, Stream stream);
}
