/*
 * Single accessor returning a value typed as object.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IValueHolder2
	{
		object GetValue();
	}
}
