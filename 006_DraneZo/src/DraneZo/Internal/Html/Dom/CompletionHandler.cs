/*
 * Delegate for a callback that takes no arguments and returns nothing.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal delegate void CompletionHandler();
}
