/// <summary>
/// Resolves and computes styles for elements, finds roots, and registers hit testers.
/// </summary>
internal interface IStyleResolver2
{
	void Register(IHitTester hitTester);

	IOwnedNode2 ResolveStyle(AttributeContext element);

	IOwnedNode2 ComputeStyle(AttributeContext element);

	SourceItem.klk GetOptions();

	IMarkerHost GetRoot();

	IMarkerHost FindRoot(AttributeContext element);
}
