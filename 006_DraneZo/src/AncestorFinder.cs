/// <summary>
/// Climbs Parent links from the request's first node and returns the first node whose IsEmpty is
/// true, or null if none is.
/// </summary>
internal struct AncestorFinder
{
	internal readonly DataValueBase StartNode;

	public AncestorFinder(RenderRequest request)
	{
		StartNode = request.FirstNode;
	}

	internal DataValueBase FindAncestor()
	{
		DataValueBase current = StartNode;
		while (current != null)
		{
			if (current.IsEmpty())
			{
				return current;
			}
			current = current.Parent;
		}
		return null;
	}
}
