/// <summary>
/// Holds a replaceable URI resolver and opens resources by path and base Uri.
/// </summary>
internal interface IUriResolverHolder {
  Aspose.Foundation.UriResolver.UriResolver GetUriResolver();
  void SetUriResolver(Aspose.Foundation.UriResolver.UriResolver resolver);
  System.IO.Stream OpenResource(string path, System.Uri baseUri);
}
