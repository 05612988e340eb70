/// <summary>
/// Chooses wrappers for a document node. OpenTypeFont nodes get a resource loader or a metrics
/// writer; other nodes get an empty pattern provider, or null for markers.
/// </summary>
internal sealed class WrapperFactory4
{
	public static IOperatorSource WrapSource(IDocumentNode3 node)
	{
		if (node is OpenTypeFont font)
		{
			return new DocumentResourceLoader(font);
		}
		return new EmptyPatternProvider(node);
	}

	internal static IOperatorSource WrapDefault(IDocumentNode3 node)
	{
		return new EmptyPatternProvider(node);
	}

	public static IMarker WrapOptional(IDocumentNode3 node)
	{
		if (node is OpenTypeFont font)
		{
			return new FontMetricsWriter(font);
		}
		return null;
	}
}
