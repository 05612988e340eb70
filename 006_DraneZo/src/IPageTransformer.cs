/// <summary>
/// Maps one ITransform to another.
/// </summary>
internal interface IPageTransformer
{
	ITransform Transform(ITransform transform);
}
