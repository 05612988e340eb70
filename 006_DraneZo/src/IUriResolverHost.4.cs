/*
 * Holds a settable UriResolver and opens a stream for a path and a base Uri.
 */
using System;
using System.IO;

internal interface IUriResolverHost
{
	Aspose.Foundation.UriResolver.UriResolver GetResolver();

	void SetResolver(Aspose.Foundation.UriResolver.UriResolver resolver);

	Stream OpenStream(string path, Uri baseUri);
}
