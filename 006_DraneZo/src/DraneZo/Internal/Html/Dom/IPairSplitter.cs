/*
 * Splits text around a separator string into a string array.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IPairSplitter
	{
		string[] SplitPair(string text, string separator);
	}
}
