/*
 * Holds a settable URI resolver and opens a Stream for a path resolved against a base Uri.
 */
using System;
using System.IO;

internal interface IUriResolverHost
{
    Aspose.Foundation.UriResolver.UriResolver GetUriResolver();

    void SetUriResolver(Aspose.Foundation.UriResolver.UriResolver resolver);

    Stream OpenStream(string path, Uri baseUri);
}
