/// <summary>
/// Resolves a URI in an aaar context and combines two ohv URIs, with optional normalization.
/// </summary>
internal abstract class IUriResolver {
  public abstract string Resolve(string uri, aaar context);
  public abstract string Combine(ohv baseUri, ohv relativeUri, bool normalize);
}
