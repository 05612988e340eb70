/*
 * Holds a replaceable URI resolver and opens a stream from a string and a Uri.
 */
using System;
using System.IO;
using Aspose.Foundation.UriResolver;

internal interface IUriResolverHost
{
    UriResolver GetResolver();

    void SetResolver(UriResolver p0);


    Stream OpenUriStream(string p0, Uri p1);
}
