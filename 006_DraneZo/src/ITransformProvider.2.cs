/// <summary>
/// Gives an oqu transform and its inverse for a dfs source.
/// </summary>
internal interface ITransformProvider
{
	oqu GetTransform(dfs source);

	oqu GetInverseTransform(dfs source);
}
