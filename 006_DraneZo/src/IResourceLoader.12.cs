/*
 * Keeps a replaceable URI resolver and opens a stream for a path against a base URI.
 */
using Aspose.Foundation.UriResolver;
using System;
using System.IO;

internal interface IResourceLoader
{
    UriResolver GetUriResolver();

    void SetUriResolver(UriResolver resolver);

    Stream ResolveResource(string path, Uri baseUri);
}
