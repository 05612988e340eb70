/*
 * Writes a resource to a stream, either unnamed or with a name and a content type.
 */
using System.IO;

#nullable disable
internal interface IResourceWriter2
{
  void WriteResource(Stream stream);

  void WriteNamedResource(string name, string contentType, Stream stream);
}
