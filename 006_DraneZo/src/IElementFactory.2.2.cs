/// <summary>
/// Builds an slb from a gni row through Create.
/// </summary>
internal interface IElementFactory
{
	slb Create(gni row);
}
