using System;
using System.IO;
using System.Xml;

internal sealed class EmbeddedResourceResolver : XmlUrlResolver
{
	/// Get an entity based on the given URI.
	/// <param name="absoluteUri">URI of the entity.</param>
	/// <param name="role">The role of the entity based on use.</param>
	/// <param name="ofObjectToReturn">The type of the entity provided by the resolver.</param>
	/// <returns>A stream with the entity content, or null.</returns>
	public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
	{
		if (absoluteUri == null)
		{
			throw new ArgumentNullException("absoluteUri");
		}
		// Only plain http requests to this one host, asking for a stream or no particular type,
		// get empty streams for the three names below; other paths on that host still go to the
		// base resolver.
		if (absoluteUri.Scheme == "http" && absoluteUri.Host == "www.aspose.com" && (ofObjectToReturn == null || ofObjectToReturn == typeof(Stream)))
		{
			if (absoluteUri.AbsolutePath.EndsWith("PKIXPolicies"))
			{
				// An empty stream lets the XML reader go on without fetching anything over the
				// network.
				return new MemoryStream();
			}
			if (absoluteUri.AbsolutePath.EndsWith("PKIXRevocationList"))
			{
				return new MemoryStream();
			}
			if (absoluteUri.AbsolutePath.EndsWith("PKIXServiceLocator"))
			{
				return new MemoryStream();
			}
			return base.GetEntity(absoluteUri, role, ofObjectToReturn);
		}
		// On any other host or scheme, a path that merely contains one of the names resolves to
		// null instead of being fetched.
		if (absoluteUri.AbsolutePath.Contains("PKIXPolicies") || absoluteUri.AbsolutePath.Contains("PKIXRevocationList") || absoluteUri.AbsolutePath.Contains("PKIXServiceLocator"))
		{
			return null;
		}
		return base.GetEntity(absoluteUri, role, ofObjectToReturn);
	}
}
