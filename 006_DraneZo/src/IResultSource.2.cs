/// <summary>
/// Holds an xlt result and reports whether one is present.
/// </summary>
internal interface IResultSource
{
	xlt GetResult();

	bool HasResult();
}
