/// <summary>
/// Supplies a Style through one parameterless getter.
/// </summary>
internal interface ISupplier
{
	Style GetStyle();
}
