/// <summary>
/// Returns the SvgElement named by a URI's fragment when the URI resolves to the owner document,
/// and null otherwise or for an empty URI or fragment.
/// </summary>
internal static class LinkResolver {
	public static SvgElement ResolveLocalLink(DomDocument owner, string uri) {
		if (string.IsNullOrEmpty(uri)) {
			return null;
		}
		
		Url parsedLink = new Url(uri, owner.BaseURI);
		if (Url.UrlExtensions.AreEquivalent(DomDocument.DocumentAccessors.GetResolver(owner), parsedLink, true)) {
			if (parsedLink.Hash == string.Empty) {
				return null;
			}
			return owner.QuerySelector(parsedLink.Hash.Substring(1)) as SvgElement;
		}
		return null;
	}
}
