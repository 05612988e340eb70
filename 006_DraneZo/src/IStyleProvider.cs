/// <summary>
/// Provides an esh value through one parameterless getter.
/// </summary>
internal interface IStyleProvider
{
	esh GetStyle();
}
