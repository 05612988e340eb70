/*
 * Loads a Stream from a path and a base Uri, and exposes a replaceable UriResolver.
 */
using System;
using System.IO;
using Aspose.Foundation.UriResolver;

internal interface IResourceLoader
{
	UriResolver GetUriResolver();

	void SetUriResolver(UriResolver resolver);

	Stream Load(string path, Uri baseUri);
}
