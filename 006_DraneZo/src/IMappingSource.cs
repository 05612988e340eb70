/// <summary>
/// Returns a tfj source and an rvj target.
/// </summary>
internal interface IMappingSource
{
	tfj GetSource();

	rvj GetTarget();
}
