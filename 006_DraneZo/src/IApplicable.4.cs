/// <summary>
/// Applies an IRule to the implementing object.
/// </summary>
internal interface IApplicable
{
	void Apply(IRule em);
}
