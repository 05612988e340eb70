/// <summary>
/// Document element that exposes two named maps, a primary and a secondary.
/// </summary>
internal interface IMapPair : IDomElement
{
	INamedItem GetPrimaryMap();

	INamedItem GetSecondaryMap();
}
