/*
 * Delegate type for a callback that takes no arguments and returns nothing.
 */
namespace DraneZo
{
	internal delegate void CompletionHandler();
}
