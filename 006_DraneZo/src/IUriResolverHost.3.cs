/*
 * Holds a URI resolver that can be replaced, and opens a stream for a path against a base Uri.
 */
using System.IO;
using Aspose.Foundation.UriResolver;
using System;
internal interface IUriResolverHost
{
    Aspose.Foundation.UriResolver.UriResolver GetUriResolver();
    void SetUriResolver(Aspose.Foundation.UriResolver.UriResolver resolver);
    Stream OpenStream(string path, Uri baseUri);
}
