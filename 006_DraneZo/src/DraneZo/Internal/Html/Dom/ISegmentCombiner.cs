/*
 * Combines a first zvu with an array of others into one zvu.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface ISegmentCombiner
	{
		zvu Combine(zvu first, zvu[] others);
	}
}
