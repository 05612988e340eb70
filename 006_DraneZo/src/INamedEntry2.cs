/// <summary>
/// Pairs a name with box dimensions.
/// </summary>
internal interface INamedEntry2
{
	IBoxGeometry GetDimensions();
	string GetName();
}
