/*
 * Single method returning a string description of the implementing object.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IDescribable
	{
		string GetDescription();
	}
}
