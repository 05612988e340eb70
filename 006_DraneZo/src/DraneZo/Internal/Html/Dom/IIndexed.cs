/*
 * An IEngineProvider that also returns an array of integer indices.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IIndexed : IEngineProvider
	{
		int[] GetIndices();
	}
}
