/*
 * Opens resource streams by path against a base Uri, with a UriResolver that can be swapped
 * through get and set.
 */
using System;
using System.IO;
using Aspose.Foundation.UriResolver;

internal interface IResourceLoader2
{
    UriResolver GetUriResolver();

    void SetUriResolver(UriResolver resolver);

    Stream OpenStream(string path, Uri baseUri);
}
