/*
 * Holds a settable URI resolver and opens streams for a path against a base URI.
 */
using System;
using System.IO;
using Aspose.Foundation.UriResolver;

internal interface IUriResolverHolder
{
	UriResolver GetUriResolver();

	void SetUriResolver(UriResolver value);

	Stream OpenStream(string path, Uri baseUri);
}
