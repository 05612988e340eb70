/*
 * Holds a UriResolver and opens streams for paths against a base URI.
 */
using System;
using System.IO;
using Aspose.Foundation.UriResolver;

internal interface IUriResolverHost
{
	UriResolver GetUriResolver();

	void SetUriResolver(UriResolver resolver);

	Stream OpenStream(string path, Uri baseUri);
}
