/*
 * Delegate type that reduces an array of jvr values to a single jvr.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal delegate jvr ArrayTransform(jvr[] values);
}
