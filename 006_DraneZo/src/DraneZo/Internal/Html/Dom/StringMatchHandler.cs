/*
 * Delegate taking a text and a pattern string and returning a bool.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal delegate bool StringMatchHandler(string text, string pattern);
}
