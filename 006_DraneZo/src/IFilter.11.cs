/// <summary>
/// Decides whether a given filter target is accepted or rejected.
/// </summary>
internal interface IFilter
{
	bool CanAccept(IFilterTarget target);
}
