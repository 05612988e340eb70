/// <summary>
/// Accumulates segments and returns the bounds, the whole path, or the start, end and path up to an
/// element.
/// </summary>
internal interface IPathBuilder
{
	void AddSegment(IRefResolver segment);

	hfj GetStart(IElement element);

	hfj GetEnd(IElement element);

	lvq.lvr GetBounds();

	wus GetPath();

	wus GetPathTo(IElement element);
}
