/*
 * Holds a replaceable UriResolver and opens a Stream from a string and a Uri.
 */
using Aspose.Foundation.UriResolver;
using System;
using System.IO;
internal interface IUriResourceLoader
{
  Aspose.Foundation.UriResolver.UriResolver GetUriResolver();
  void SetUriResolver(
    Aspose.Foundation.UriResolver.UriResolver uriResolver);
  Stream OpenStream(string text, Uri uri);
}
