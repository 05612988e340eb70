/*
 * Single accessor returning the resources as a wbs value.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IResourceProvider2
	{
		wbs GetResources();
	}
}
