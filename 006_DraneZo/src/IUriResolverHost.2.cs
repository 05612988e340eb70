/// <summary>
/// Gets or replaces a UriResolver, and opens a stream for a path resolved against a base Uri.
/// </summary>
internal interface IUriResolverHost

{
	Aspose.Foundation.UriResolver.UriResolver GetResolver();

	void SetResolver(Aspose.Foundation.UriResolver.UriResolver resolver);

	System.IO.Stream OpenStream(string path, System.Uri baseUri);

}
