/*
 * Holds a replaceable URI resolver and opens a stream for a given path and base Uri.
 */
using System;
using System.IO;

internal interface IUriResolverHost
{
    Aspose.Foundation.UriResolver.UriResolver GetResolver();
    void SetResolver(Aspose.Foundation.UriResolver.UriResolver resolver);
    Stream OpenStream(string path, Uri baseUri);
}
