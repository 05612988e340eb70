/*
 * Creates a usn part from a boolean flag and an IFilter.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IPartFactory
	{
		usn CreatePart(bool flag, IFilter filter);
	}
}
