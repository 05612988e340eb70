/*
 * Classifies a link as error, relative-or-absolute, or bare, numbered 0 to 2.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal enum LinkKind : int
	{
		Error = 0,
		RelativeOrAbsolute = 1,
		Bare = 2,
	}
}
