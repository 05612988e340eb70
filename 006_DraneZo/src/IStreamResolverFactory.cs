/// <summary>
/// Creates or resolves an IDocumentBuilder3 for a dyr request.
/// </summary>
internal interface IStreamResolverFactory
{
  IDocumentBuilder3 CreateResolver(dyr request);

  IDocumentBuilder3 ResolveStream(dyr request);
}
