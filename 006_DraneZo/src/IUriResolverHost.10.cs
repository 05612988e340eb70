/*
 * Holds a settable UriResolver and opens resource streams by path against a base Uri.
 */
using System;
using System.IO;
using Aspose.Foundation.UriResolver;

internal interface IUriResolverHost
{
    UriResolver GetResolver();

    void SetResolver(UriResolver resolver);

    Stream OpenResource(string path, Uri baseUri);
}
