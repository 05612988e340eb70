/*
 * Saves through an IStreamWriter, given page state and DraneZo.SaveOptions.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface ISaveWriter
	{
		void Save(IStreamWriter writer, IPageState3 state, DraneZo.SaveOptions options);
	}
}
