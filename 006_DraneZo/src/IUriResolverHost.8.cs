/*
 * A contract that gets and sets a UriResolver and opens a Stream from a string and a Uri.
 */
using System;

internal interface IUriResolverHost
{
    Aspose.Foundation.UriResolver.UriResolver GetUriResolver();

    /// <summary>
    ///   Sets the UriResolver
    /// </summary>
    void SetUriResolver(Aspose.Foundation.UriResolver.UriResolver p0);

    System.IO.Stream OpenStream(string p0, Uri p1);
}
