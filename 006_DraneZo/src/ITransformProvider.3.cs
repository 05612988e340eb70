/// <summary>
/// Transforms a woh source into an rle result.
/// </summary>
internal interface ITransformProvider
{
	rle Transform(woh source);
}
