/// <summary>
/// Combines the operator, page and resource interfaces and exposes separate fill and stroke
/// objects.
/// </summary>
internal interface IStyleSource : IOperatorInfo, IPdfPageSource, IResourceOwner, IResourceCollection2

{
	INamedObjectCollection GetFill();

	IContentStream2 GetStroke();

}
