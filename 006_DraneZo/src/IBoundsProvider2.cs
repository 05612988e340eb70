/// <summary>
/// Extends dum and maps an IQueryContext to an IDomImplementation.
/// </summary>
internal interface IBoundsProvider2 : dum
{
	IDomImplementation GetBounds(IQueryContext p0);
}
